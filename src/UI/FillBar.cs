using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Represents a bar that is filled between a range of numbers
	/// </summary>
	public class FillBar : MonoBehaviour
	{
		public Image Fill;

		protected int Previous;

		protected int Next;

		protected int Current;

		/// <summary>
		/// Fill is the fraction of the way from Previous to Next; for example 0, 100 and 25 gives
		/// 0.25. Equal bounds divide by zero.
		/// </summary>
		public virtual int Value
		{
			set
			{
				Current = value;
				Fill.fillAmount = (Current - Previous) / (float)(Next - Previous);
			}
		}

		/// <summary>
		/// Only stores the range; the fill is not redrawn until Value is set.
		/// </summary>
		public void Setup(int previous, int next)
		{
			Previous = previous;
			Next = next;
		}

		public void Setup(int previous, int next, int current)
		{
			Previous = previous;
			Next = next;
			Value = current;
		}
	}
}
