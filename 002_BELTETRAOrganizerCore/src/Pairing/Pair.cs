/*
 * Holds two related items of the same type side by side, and either one can be replaced after
 * construction.
 */
namespace BELTETRA.Organizer.Core.Pairing
{
	public class Pair<T> where T : class
	{
		public Pair(T left, T right)
		{
			Left = left;
			Right = right;
		}

		public T Left { get; set; }

		public T Right { get; set; }
	}
}
