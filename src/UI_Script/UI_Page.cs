/*
 * Page element that shows and hides by moving as well as activating: showing places it at
 * ViewPosition and hiding returns it to the position recorded before its first activation.
 * SetPosition picks ViewPosition from a grid of screen-sized offsets around the center, and
 * GetPosition returns the same offsets without storing them.
 */
using UnityEngine;

namespace UI_Script {
	public class UI_Page : UI_Element {
		protected Vector3 ViewPosition;
		protected Vector3 OriginPosition { get; private set; }
		protected E_Position Cur_EPosition;

		public bool IsAdded { get; set; }

		protected virtual void Awake() {
			OriginPosition = transform.localPosition;
		}

		public override void SetActive(bool value) {
			// The origin is re-read until the first sequence has run, so a move made between Awake
			// and the first show is kept as the hidden position.
			if(IsFirstSequenced == false) {
				OriginPosition = transform.localPosition;
			}
			transform.localPosition = value ? ViewPosition : OriginPosition;
			base.SetActive(value);
		}

		/// <summary>
		/// Passing through inactive and back moves the page to its origin and then to ViewPosition,
		/// and raises the disable and enable events once the first sequence has run.
		/// </summary>
		public void SetReActive() {
			SetActive(false);
			SetActive(true);
		}

		public void SetPosition(E_Position Position) {
			switch(Position) {
				case E_Position.LeftTop:
					// Offsets are 1280 across and 720 up or down, so RightBottom gives (1280,
					// -720, 0); ViewPosition stays zero until this is called.
					ViewPosition = Vector3.left * 1280 + Vector3.up * 720;
					break;
				case E_Position.Left:
					ViewPosition = Vector3.left * 1280;
					break;
				case E_Position.LeftBottom:
					ViewPosition = Vector3.left* 1280 + Vector3.down * 720;
					break;

				case E_Position.RightTop:
					ViewPosition = Vector3.right * 1280 + Vector3.up * 720;
					break;
				case E_Position.Right:
					ViewPosition = Vector3.right * 1280;
					break;
				case E_Position.RightBottom:
					ViewPosition = Vector3.right * 1280 + Vector3.down * 720;
					break;

				case E_Position.Top:
					ViewPosition = Vector3.up * 720;
					break;
				case E_Position.Bottom:
					ViewPosition = Vector3.down * 720;
					break;
				case E_Position.Center:
				default:
					ViewPosition = Vector3.zero;
					break;
			}
		}

		public Vector3 GetPosition(E_Position Position) {
			switch(Position) {
				case E_Position.LeftTop:
					return Vector3.left * 1280 + Vector3.up * 720;
				case E_Position.Left:
					return Vector3.left * 1280;
				case E_Position.LeftBottom:
					return Vector3.left * 1280 + Vector3.down * 720;

				case E_Position.RightTop:
					return Vector3.right * 1280 + Vector3.up * 720;
				case E_Position.Right:
					return Vector3.right * 1280;
				case E_Position.RightBottom:
					return Vector3.right * 1280 + Vector3.down * 720;

				case E_Position.Top:
					return Vector3.up * 720;
				case E_Position.Bottom:
					return Vector3.down * 720;
				case E_Position.Center:
				default:
					return Vector3.zero;
			}
		}
	}
}
