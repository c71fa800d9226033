/*
 * Holds the designer's grid settings, a separate step value for each page unit, and draws the grid
 * as either dots or lines. Every setter that changes the unit or a step recomputes stepSize from
 * the active unit's step through Units and discards the cached dot row. DrawGrid picks the mode.
 * Dot mode uses stepSize and a cached bitmap one pixel high. Line mode ignores the step and draws
 * fixed millimeter or tenth-of-inch lines.
 */
using FastReport.Utils;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using System.Runtime.CompilerServices;

namespace DesignerWorkspace;

internal partial class DesignerGrid
{
	private PageUnits units;

	private bool useDotGrid;

	private float millimeters;

	private float centimeters;

	private float inches;

	private float hundredths;

	private float stepSize;

	/// <summary>
	/// Cached row of dots, one pixel high and as wide as the last drawn area. It is reused while
	/// the width matches.
	/// </summary>
	private Bitmap dotLine;

	public DesignerGrid()
	{
		// Defaults to centimeters with a 0.25 step. Each unit keeps its own step, so switching
		// units brings back that unit's value.
		units = PageUnits.Centimeters;
		useDotGrid = true;
		millimeters = 2.5f;
		centimeters = 0.25f;
		inches = 0.1f;
		hundredths = 10f;
		UpdateStepSize();
	}

	static DesignerGrid()
	{
	}

	[SpecialName]
	public PageUnits GetUnits()
	{
		return units;
	}

	[SpecialName]
	public void SetUnits(PageUnits value)
	{
		units = value;
		UpdateStepSize();
	}

	[SpecialName]
	public bool GetUseDotGrid()
	{
		return useDotGrid;
	}

	[SpecialName]
	public void SetUseDotGrid(bool value)
	{
		useDotGrid = value;
	}

	[SpecialName]
	public float GetStepSize()
	{
		return stepSize;
	}

	[SpecialName]
	public void SetCurrentValue(float value)
	{
		// Writes only the step of the active unit and leaves the others as they were. A unit
		// outside the four cases changes nothing.
		switch (GetUnits())
		{
		case PageUnits.Millimeters:
			SetMillimeters(value);
			break;
		case PageUnits.Centimeters:
			SetCentimeters(value);
			break;
		case PageUnits.Inches:
			SetInches(value);
			break;
		case PageUnits.HundrethsOfInch:
			SetHundredths(value);
			break;
		}
	}

	[SpecialName]
	public float GetMillimeters()
	{
		return millimeters;
	}

	[SpecialName]
	public void SetMillimeters(float value)
	{
		millimeters = value;
		UpdateStepSize();
	}

	[SpecialName]
	public float GetCentimeters()
	{
		return centimeters;
	}

	[SpecialName]
	public void SetCentimeters(float value)
	{
		centimeters = value;
		UpdateStepSize();
	}

	[SpecialName]
	public float GetInches()
	{
		return inches;
	}

	[SpecialName]
	public void SetInches(float value)
	{
		inches = value;
		UpdateStepSize();
	}

	[SpecialName]
	public float GetHundredths()
	{
		return hundredths;
	}

	[SpecialName]
	public void SetHundredths(float value)
	{
		hundredths = value;
		UpdateStepSize();
	}

	private void UpdateStepSize()
	{
		// For a unit outside the four cases, stepSize keeps its previous value, but the dot row is
		// still reset.
		switch (units)
		{
		case PageUnits.Millimeters:
			stepSize = millimeters * Units.Millimeters;
			break;
		case PageUnits.Centimeters:
			stepSize = centimeters * Units.Centimeters;
			break;
		case PageUnits.Inches:
			stepSize = inches * Units.Inches;
			break;
		case PageUnits.HundrethsOfInch:
			stepSize = hundredths * Units.HundrethsOfInch;
			break;
		}
		ResetDotLine();
	}

	private void ResetDotLine()
	{
		// A 1x1 placeholder fails the width check in DrawDotGrid for any wider area, so the next
		// dot draw rebuilds the row at the new spacing.
		dotLine = new Bitmap(1, 1);
	}

	private void DrawLineGrid(Graphics g, RectangleF rect, float scale)
	{
		// Base spacing is one millimeter for metric units and one tenth of an inch otherwise,
		// scaled to the screen. stepSize plays no part here.
		float num = ((GetUnits() == PageUnits.Millimeters || GetUnits() == PageUnits.Centimeters) ? (Units.Millimeters * scale) : (Units.TenthsOfInch * scale));
		using Pen pen = new Pen(Color.FromArgb(byte.MaxValue, 248, 248, 248));
		using Pen pen2 = new Pen(Color.FromArgb(byte.MaxValue, 232, 232, 232));
		float num2 = rect.Left;
		int num3 = 0;
		while (num2 < rect.Right)
		{
			// Only every fifth line is drawn. Indices 0, 10, 20 get the darker 232 grey, indices
			// 5, 15, 25 get the lighter 248 grey, and the rest are skipped. Metric pages therefore
			// show a line every 5 mm, with every 10 mm emphasized.
			Pen pen3 = ((num3 % 10 == 0) ? pen2 : ((num3 % 5 == 0) ? pen : null));
			if (pen3 != null)
			{
				g.DrawLine(pen3, num2, rect.Top, num2, rect.Bottom);
			}
			num2 += num;
			num3++;
		}
		num2 = rect.Top;
		num3 = 0;
		while (num2 < rect.Bottom)
		{
			Pen pen3 = ((num3 % 10 == 0) ? pen2 : ((num3 % 5 == 0) ? pen : null));
			if (pen3 != null)
			{
				g.DrawLine(pen3, rect.Left, num2, rect.Right, num2);
			}
			num2 += num;
			num3++;
		}
		pen.Dispose();
		pen2.Dispose();
	}

	private void DrawDotGrid(Graphics g, RectangleF rect, float scale)
	{
		float num = stepSize * scale;
		float num2 = num;
		// Nothing is drawn for an empty area, or when the scaled step is 2 pixels or less.
		if (!(rect.Width > 0f) || !(rect.Height > 0f) || !(num > 2f) || !(num2 > 2f))
		{
			return;
		}
		float num3 = 0f;
		// The row is rebuilt only when the integer width changes. Dots go at rounded multiples of
		// the step, stopping before width minus 1. For example, a step of 7.5 gives pixels 0, 8,
		// 15, 22 and 30, because Math.Round rounds 22.5 to the even 22.
		if (dotLine.Width != (int)rect.Width)
		{
			dotLine = new Bitmap((int)rect.Width, 1);
			num3 = 0f;
			while (num3 < (float)((int)rect.Width - 1))
			{
				dotLine.SetPixel((int)Math.Round(num3), 0, Color.Silver);
				num3 += num;
			}
		}
		num3 = rect.Top;
		// The same row is stamped at every step down the area, stopping one pixel short of the
		// bottom. Horizontal and vertical spacing are therefore equal.
		while (num3 < rect.Bottom - 1f)
		{
			g.DrawImage(dotLine, (int)Math.Round(rect.Left), (int)Math.Round(num3));
			num3 += num2;
		}
	}

	public void DrawGrid(Graphics g, RectangleF rect, float scale)
	{
		if (useDotGrid)
		{
			DrawDotGrid(g, rect, scale);
		}
		else
		{
			DrawLineGrid(g, rect, scale);
		}
	}
}
