/// <summary>
/// Shrinks a size to fit within bounds, keeping its aspect ratio and never enlarging it. The
/// derived side is rounded; e.g. 400x200 in 100x100 gives width 100 and height round(100 * 200 /
/// 400) = 50.
/// </summary>
internal sealed class SizeFitter {
	public static System.Windows.Size ScaleToFit (System.Windows.Size size, System.Windows.Size bounds) {
		System.Windows.Size result;
		result = default(System.Windows.Size);
		if (size.Width / bounds.Width > size.Height / bounds.Height) {
			result.Width = System.Math.Min(bounds.Width, size.Width);
			result.Height = System.Math.Round(result.Width * size.Height / size.Width);
		} else {
			result.Height = System.Math.Min(bounds.Height, size.Height);
			result.Width = System.Math.Round(result.Height * size.Width / size.Height);
		}
		return result;
	}
}
