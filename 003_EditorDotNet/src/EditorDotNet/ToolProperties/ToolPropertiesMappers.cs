/*
 * Converts between a single ArrowLineEndType and the pair of LineCap and optional ArrowStyle it
 * stands for. The two forward lookups each cover part of the end types. The reverse lookup returns
 * the cap and, for arrow heads, the style. Inputs with no entry give null instead of throwing.
 */
using System.Collections.Generic;

namespace EditorDotNet.ToolProperties
{
	public static class EndCapMap
	{
		/// <summary>
		/// Only the filled barbed, equilateral and rounded styles and the line style have an end
		/// type; any other style returns null.
		/// </summary>
		private static readonly Dictionary<ArrowStyle, ArrowLineEndType> ArrowStyleMap = new Dictionary<ArrowStyle, ArrowLineEndType>
		{
			{ ArrowStyle.ASFilledBarbed, ArrowLineEndType.BarbedArrow },
			{ ArrowStyle.ASFilledEquilateral, ArrowLineEndType.EquilateralArrow },
			{ ArrowStyle.ASLine, ArrowLineEndType.LineArrow },
			{ ArrowStyle.ASFilledRounded, ArrowLineEndType.RoundedArrow },
		};

		/// <summary>
		/// ArrowAnchor and RoundAnchor both map to RoundAnchor here.
		/// </summary>
		private static readonly Dictionary<LineCap, ArrowLineEndType> LineCapMap = new Dictionary<LineCap, ArrowLineEndType>
		{
			{ LineCap.ArrowAnchor, ArrowLineEndType.RoundAnchor },
			{ LineCap.DiamondAnchor, ArrowLineEndType.DiamondAnchor },
			{ LineCap.Flat, ArrowLineEndType.Flat },
			{ LineCap.Round, ArrowLineEndType.Round },
			{ LineCap.RoundAnchor, ArrowLineEndType.RoundAnchor },
			{ LineCap.SquareAnchor, ArrowLineEndType.SquareAnchor },
			{ LineCap.TArrow, ArrowLineEndType.TArrow },
		};

		/// <summary>
		/// Every arrow-head end type returns ArrowAnchor with its style, and the others return
		/// their own cap with a null style. For example, LineArrow gives (ArrowAnchor, ASLine).
		/// </summary>
		private static readonly Dictionary<ArrowLineEndType, (LineCap, ArrowStyle?)> ArrowLineEndTypeMap = new Dictionary<ArrowLineEndType, (LineCap, ArrowStyle?)>()
		{
			{ ArrowLineEndType.Flat, (LineCap.Flat, null) },
			{ ArrowLineEndType.Round, (LineCap.Round, null) },
			{ ArrowLineEndType.BarbedArrow, (LineCap.ArrowAnchor, ArrowStyle.ASFilledBarbed) },
			{ ArrowLineEndType.EquilateralArrow, (LineCap.ArrowAnchor, ArrowStyle.ASFilledEquilateral) },
			{ ArrowLineEndType.LineArrow, (LineCap.ArrowAnchor, ArrowStyle.ASLine) },
			{ ArrowLineEndType.RoundedArrow, (LineCap.ArrowAnchor, ArrowStyle.ASFilledRounded) },
			{ ArrowLineEndType.DiamondAnchor, (LineCap.DiamondAnchor, null) },
			{ ArrowLineEndType.RoundAnchor, (LineCap.RoundAnchor, null) },
			{ ArrowLineEndType.SquareAnchor, (LineCap.SquareAnchor, null) },
			{ ArrowLineEndType.TArrow, (LineCap.TArrow, null) },
		};

		public static ArrowLineEndType? GetArrowLineEndType(ArrowStyle arrowStyle)
		{
			// A style with no entry gives null rather than a KeyNotFoundException.
			return ArrowStyleMap.ContainsKey(arrowStyle) ? ArrowStyleMap[arrowStyle] : (ArrowLineEndType?)null;
		}

		public static ArrowLineEndType? GetArrowLineEndType(LineCap lineCap)
		{
			return LineCapMap.ContainsKey(lineCap) ? LineCapMap[lineCap] : (ArrowLineEndType?)null;
		}

		public static (LineCap, ArrowStyle?)? GetLineCapAndArrowStyle(ArrowLineEndType arrowLineEndType)
		{
			// The outer nullable tells an end type with no entry (null) apart from a mapped one
			// whose style is null, such as Flat giving (Flat, null).
			return ArrowLineEndTypeMap.TryGetValue(arrowLineEndType, out var selectedShape) ?
				selectedShape : ((LineCap, ArrowStyle?)?)null;
		}
	}
}
