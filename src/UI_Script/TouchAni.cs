/*
 * Plays a sprite-sheet animation on an Image by moving its material's texture offset across a grid
 * of HorizontalCount by VertialCount cells, about 30 frames a second. SetMaterial must run first
 * to set the tiling. When the frames run out, the object is hidden and EndHandler is called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace UI_Script
{
    public class TouchAni : MonoWorker
	{
		[SerializeField] Image Img_TouchAnime = null;

		/// <summary>
		/// Number of frames to play; it may be less than the grid size to stop partway through the
		/// last row.
		/// </summary>
		[SerializeField] int TotalCount = 0;
		[SerializeField] int HorizontalCount = 0;
		[SerializeField] int VertialCount = 0;

		private Vector2 Tiling;

		/// <summary>
		/// About 1/30 of a second per frame.
		/// </summary>
		WaitForSeconds _Interval = new WaitForSeconds(0.033333f);

		public void SetMaterial()
		{
			// For example, a 4 by 2 grid gives a tiling of (0.25, 0.5), so one cell fills the
			// image.
			Tiling = new Vector2(1.0f / HorizontalCount, 1.0f / VertialCount);
			// The material is copied so the tiling change does not affect other images sharing the
			// same material.
			Img_TouchAnime.material = new Material(Img_TouchAnime.material);
			Img_TouchAnime.material.mainTextureScale = Tiling;
		}
		public UnityEngine.Events.UnityAction<TouchAni> EndHandler { get; set; } = null;
		IEnumerator TOUCH_ANI = null;
		public void StartTouchAni()
		{
			// The object is activated first: a coroutine cannot start on an inactive object.
			gameObject.SetActive(true);
			StartCoroutine(ref TOUCH_ANI, CO_TOUCH_ANI());
		}
		IEnumerator CO_TOUCH_ANI()
		{
			int Count = 0;
			for (int Vertical = 1; Vertical <= VertialCount; ++Vertical)
			{
				// Rows are walked from the top: with a tiling y of 0.5, row 1 gives offset 0.5 and
				// row 2 gives 0, because UV y grows upward.
				float _TilingOffset_Y = 1.0f - Tiling.y * Vertical;
				for (int Horizontal = 0; Horizontal < HorizontalCount; ++Horizontal)
				{
					Img_TouchAnime.materialForRendering.mainTextureOffset = new Vector2(Tiling.x * Horizontal, _TilingOffset_Y);
					++Count;
					yield return _Interval;
					// The check comes after the wait, so the last frame still shows for a full
					// interval. With TotalCount 6 on a 4 by 2 grid, playback stops after the
					// second cell of row 2.
					if (TotalCount <= Count)
					{
						break;
					}
				}
				if (TotalCount <= Count)
				{
					break;
				}
			}
			gameObject.SetActive(false);
			EndHandler(this);
		}
		private void OnDisable()
		{
			StopCoroutine(ref TOUCH_ANI);
		}
	}
}
