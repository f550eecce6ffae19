/*
 * Runs stepped value animations as coroutines: each request waits AnimateTimeInterval between
 * callbacks and reports a running offset that grows in steps of AnimateValueInterval up to the
 * requested change. With EndWait set, a request made while one is running is queued and started
 * when the current one ends; otherwise the new request stops the current one and drops the queue.
 */
namespace UI_Script
{
	public class UI_Animation : UI_Element {
		[UnityEngine.SerializeField]
		private float _AnimateTimeInterval = 0.05f;
		[UnityEngine.SerializeField]
		private float _AnimateValueInterval = 1f;
		[UnityEngine.SerializeField]
		private bool _EndWait = true;
		private int Revision = 10000;
		private System.Collections.IEnumerator NowCoroutine;
		private System.Collections.Generic.Queue<System.Collections.IEnumerator> WaitQueue = new System.Collections.Generic.Queue<System.Collections.IEnumerator>();
		public float AnimateTimeInterval {
			get { return _AnimateTimeInterval; }
			// Non-positive values become 0.1, not the 0.05 default; the serialized field itself is
			// not checked.
			set { _AnimateTimeInterval = value <= 0 ? 0.1f : value; }
		}
		public float AnimateValueInterval {
			get { return _AnimateValueInterval; }
			set { _AnimateValueInterval = value; }
		}
		private bool EndWait {
			get { return _EndWait; }
			set { _EndWait = value; }
		}
		protected override void OnDisable() {
			base.OnDisable ();
			// Resetting NowCoroutine here matters: the coroutine is stopped, and a leftover
			// non-null value would make every later request wait in the queue.
			StopCoroutineNow();
		}
		public void StartCoroutineNow(float AddValue , float StartValue , System.Action<float , float , int> ProgressAction) {
			if(EndWait == false) {
				StopCoroutineNow();
			} else if(NowCoroutine != null) {
				WaitQueue.Enqueue(CO_ANIWORK(AddValue , StartValue , ProgressAction));
				return;
			}
			NowCoroutine = CO_ANIWORK(AddValue , StartValue , ProgressAction);
			StartCoroutine(NowCoroutine);
		}
		public void StopCoroutineNow() {
			if(NowCoroutine != null) {
				StopCoroutine(NowCoroutine);
				NowCoroutine = null;
				WaitQueue.Clear();
			}
		}
		private System.Collections.IEnumerator CO_ANIWORK(float AddValue , float StartValue , System.Action<float , float , int> ProgressAction) {
			// Changes smaller than 0.001 in size produce no callbacks; the queue still advances.
			if(UnityEngine.Mathf.Abs(AddValue) < 0.001f) {
				WaitRoutineCheck();
				yield break;
			}
			UnityEngine.WaitForSeconds WaitTime = new UnityEngine.WaitForSeconds(AnimateTimeInterval);
			int MoveCount = UnityEngine.Mathf.FloorToInt(UnityEngine.Mathf.Abs(AddValue) / AnimateValueInterval);
			// With a step of 1, AddValue 3.5 gives MoveCount 3 and Remainder 0.5, so i runs 0 to 3
			// and reports 0.5, 1.5, 2.5, 3.5; AddValue 3 gives Remainder 0, so i runs 1 to 3 and
			// reports 1, 2, 3. Scaling by Revision keeps the remainder to four decimals.
			float Remainder = (float)UnityEngine.Mathf.FloorToInt(UnityEngine.Mathf.Abs(AddValue * Revision) % (AnimateValueInterval * Revision)) / Revision;
			int StartCount = Remainder == 0 ? 1 : 0;
			int Sign = AddValue < 0 ? -1 : 1;
			float StartPoint = Remainder * Sign;
			for(int i = StartCount; i <= MoveCount; i++) {
				// Each report comes after a wait, so the first value appears one interval after
				// the start.
				yield return WaitTime;
				ProgressAction(StartPoint + (i * AnimateValueInterval * Sign) , StartValue , Revision);
			}
			WaitRoutineCheck();
			yield break;
		}
		private void WaitRoutineCheck() {
			if(EndWait == false) {
				NowCoroutine = null;
				return;
			}
			NowCoroutine = (WaitQueue.Count > 0 ? WaitQueue.Dequeue() : null);
			if(NowCoroutine != null) {
				StartCoroutine(NowCoroutine);
			}
		}
	}
}
