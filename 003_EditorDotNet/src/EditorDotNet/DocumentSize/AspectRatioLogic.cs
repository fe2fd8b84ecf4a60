namespace EditorDotNet.DocumentSize
{
	public sealed class AspectRatioLogic
	{
		/// <summary>
		/// The ratio % of width to height.
		/// </summary>
		private readonly int _widthRatio;

		/// <summary>
		/// The ratio % of height to width.
		/// </summary>
		private readonly int _heightRatio;

		public AspectRatioLogic(int pixelWidth, int pixelHeight)
		{
			int gcd = Gcd(pixelWidth, pixelHeight);
			_widthRatio = gcd > 0 ? pixelWidth / gcd : 0;
			_heightRatio = gcd > 0 ? pixelHeight / gcd : 0;

		}

		public double GetWidthFromHeight(double height)
		{
			return (height / _heightRatio) * _widthRatio;
		}

		public double GetHeightFromWidth(double width)
		{
			return (width / _widthRatio) * _heightRatio;
		}

		/// <summary>
		/// Greatest common divisor.
		/// </summary>
		private static int Gcd(int a, int b)
		{
			while (b != 0)
			{
				int temp = a % b;
				a = b;
				b = temp;
			}
			return a;
		}
	}
}
