using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Seagull.Library.Graphics
{
	/// <summary>
	/// Animates an element's opacity to a target over a number of seconds; Completed is raised at
	/// the end, and the element keeps the final opacity.
	/// </summary>
	public abstract class FadeEffect
	{
		private readonly double seconds;
		private readonly double? from;
		private readonly double to;

		public event EventHandler Completed;

		protected FadeEffect(double seconds, double? from, double to)
		{
			this.seconds = seconds;
			this.from = from;
			this.to = to;
		}

		public void Start(UIElement element)
		{
			DoubleAnimation animation = new DoubleAnimation();
			animation.From = from;
			animation.To = to;
			animation.Duration = new Duration(TimeSpan.FromSeconds(seconds));
			animation.Completed += delegate { if (Completed != null) Completed(this, EventArgs.Empty); };
			element.BeginAnimation(UIElement.OpacityProperty, animation);
		}
	}

	/// <summary>
	/// Fades an element in from transparent.
	/// </summary>
	public class FadeInEffect : FadeEffect
	{
		public FadeInEffect(double seconds) : base(seconds, 0.0, 1.0) { }
	}

	/// <summary>
	/// Fades an element out from its current opacity.
	/// </summary>
	public class FadeOutEffect : FadeEffect
	{
		public FadeOutEffect(double seconds) : base(seconds, null, 0.0) { }
	}
}
