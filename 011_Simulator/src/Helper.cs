/*
 * Shared static helpers for the simulator: numeric range checks and min/max, array extremes,
 * linear interpolation over a lookup table, ordered search and insertion, and a comma-separated
 * table writer. elementExists and insertIntoArray are meant to be used as a pair: the first
 * returns either the match index or the position where the value would fit, and the second inserts
 * at that index. WriteToFile calls MaxDataSize to decide how many rows to write.
 */
using System;
using System.IO;

/// <summary>
/// Contains helper static methods must be accessable for the whole project.
/// </summary>
internal class Helper
{
	#region Numerical Helpers

	public static bool isPositive(double dVal)
	{
		if (dVal>0) return true;
		return false;
	}

    public static bool isValidMeasure(double dVal)
    {
        // Accepts zero and finite positive values; negatives and positive infinity return false.
        if (dVal != Double.NaN && dVal < Double.PositiveInfinity && dVal >= 0 && dVal <= Double.MaxValue) return true;
        return false;
    }

	public static bool isPositive(int iVal)
	{
		if (iVal>0) return true;
		return false;
	}

	public static bool isZero(double dVal)
	{
		if (dVal == 0) return true;
		return false;
	}

	public static bool isZero(int iVal)
	{
		if (iVal == 0) return true;
		return false;
	}

	public static bool isPercent(double dVal)
	{
		// Both ends are inclusive, so 0 and 100 count as valid percentages.
		if (dVal>=0 && dVal<=100) return true;
		return false;
	}

	public static bool isPercent(int iVal)
	{
		if (iVal>=0 && iVal<=100) return true;
		return false;
	}

	public static double min(double dX, double dY)
	{
		if (dX<dY) return dX;
		return dY;
	}

	public static short min(short sX, short sY)
	{
		if (sX<sY) return sX;
		return sY;
	}

	public static int min(int iX, int iY)
	{
		if (iX<iY) return iX;
		return iY;
	}

	public static int max(int iX, int iY)
	{
		if (iX>iY) return iX;
		return iY;
	}

	public static double max(double dX, double dY)
	{
		if (dX>dY) return dX;
		return dY;
	}

    public static double arrMax(double[] dArr)
    {
        if (dArr == null)
            throw new ArgumentNullException("dArr", "Array cannot be null.");
        if (dArr.Length == 0)
            throw new ArgumentException("Array cannot be empty.", "dArr");

        // The result starts at the first element. Because Double.Equals treats NaN as equal to
        // NaN, a NaN start is replaced by the next element.
        double result = dArr[0];
        double current;
        foreach (double d in dArr)
        {
            current = (double)d;
            if (current > result || result.Equals(Double.NaN))
                result = current;
        }
        return result;
    }

    public static double arrMin(double[] dArr)
    {
        if (dArr == null)
            throw new ArgumentNullException("dArr", "Array cannot be null.");
        if (dArr.Length == 0)
            throw new ArgumentException("Array cannot be empty.", "dArr");

        double result = dArr[0];
        double current;
        foreach (double d in dArr)
        {
            current = (double)d;
            // Mirrors arrMax: a value replaces the result only when it is strictly smaller, or
            // when the current result is NaN.
            if (current < result || result.Equals(Double.NaN))
                result = current;
        }
        return result;
    }

	public static double sq(double dX)
	{
        if (dX.Equals(Double.NaN))
            throw new ArgumentNullException("dX", "Parameter must not be NaN.");
		// Values at or beyond sqrt(double.MaxValue) are rejected, because squaring them would
		// overflow.
		if (Math.Abs(dX) >= Math.Sqrt(double.MaxValue))
			throw new ArgumentNullException("dX", "Result greater than double.MaxValue");
        if (dX == double.PositiveInfinity || dX == double.NegativeInfinity)
            throw new ArgumentNullException("dX", "Parameter cannot be infinity.");
		return dX*dX;
	}

	public static double calcMatchArray(double val, double[] valArr, double[] matchArr, string outOfRangeMsg)
	{
		if (double.IsNaN(val))
			throw new ArgumentException("Value must not be NaN", "val");
		if (valArr == null || matchArr == null)
			throw new ArgumentNullException("Value and Match arrays must not be null.");
		if (valArr.Length != matchArr.Length)
			throw new ArgumentException("Value and Match arrays must be of equal length.");
		if (valArr.Length==0)
			throw new ArgumentException("Arrays must not be of length 0.");

		// array search, find where val is in valArr and select the associated value from  matchArr
		bool bFound = false;
		int i=1;
		// valArr must be ascending. The loop takes the first adjacent pair that brackets val, with
		// both ends inclusive. A one-element array never enters the loop and so falls through to
		// the out-of-range exception.
		for (; i<valArr.Length; i++)
		{
			if (val >= valArr[i-1] && val <= valArr[i])
			{
				bFound = true;
				break;
			}
		}

		if (bFound)
		{
			double v1 = valArr[i-1];
			double v2 = valArr[i];
			double m1 = matchArr[i-1];
			double m2 = matchArr[i];

			// Linear interpolation between the bracketing points. For example, with valArr [0,10],
			// matchArr [100,200] and val 2.5, the result is 2.5/10*100+100 = 125.
			return ((val-v1)/(v2-v1)*(m2-m1) + m1);
		}
		else
		{
			// A null or empty message is replaced by a default before the exception is thrown.
			if (outOfRangeMsg == null || outOfRangeMsg == string.Empty)
				outOfRangeMsg = "Search value out of range.";
			throw new Exception(outOfRangeMsg);
		}
	}

	public static string arrToString(int[] arr)
	{
		string result = "";
		if (arr == null)
			return result;

		// Each element is prefixed with ", ", so [1,2] gives ", 1, 2", and a null or empty array
		// gives "".
		foreach(int i in arr)
			result += ", "+i;
		return result;
	}

	public static string arrToString(double[] arr)
	{
		string result = "";
		if (arr == null)
			return result;

		double d;
		foreach(double i in arr)
		{
			d = (double)i;
			result += ", "+d;
		}
		return result;
	}
	
	#region Array Searching Methods
	/// <summary>
	/// Searches an array and returns T/F value if value exists in array, and if
	/// the index of element if it exists.
	/// </summary>
	/// <param name="dValue">Value attempting to find.</param>
	/// <param name="arr">Array to search.</param>
	/// <param name="iIndex">Index of element if it exists.</param>
	/// <returns>T/F as to whether dValue appears in Arr.</returns>
	public static bool elementExists(double dValue, double[] arr, out int iIndex)
	{
		if (arr==null)
			throw new ArgumentNullException("arr", "Array must not be null.");

		bool bFound=false;
		// On a miss, iIndex is set to the insertion position in the ascending array. For arr
		// [1,3,5] and value 4 the result is false with iIndex 2; a value below arr[0] gives 0, and
		// a value above the last element gives arr.Length.
		iIndex=-1;

		// search through for linear search.
		for (int i=0; i<arr.Length; i++)
		{
			if (arr[i] == dValue)
			{
				iIndex = i;
				bFound = true;
				break;
			}
		}

		if (!bFound)
		{
			// does not exist, set where the position it fits within the array order.
			if (arr.Length == 0)
				iIndex = 0;
			else if (dValue < arr[0])
				iIndex = 0;		// before beginning of array.
			else if (dValue > arr[arr.Length-1])
				iIndex = arr.Length; // outside end of array
			else
			{
				// somewhere within the range.
				for (int i=1; i<arr.Length; i++)
				{
					if (arr[i-1] < dValue && arr[i] > dValue)
					{
						iIndex = i;
						break;
					}
				}
			}
		}

		return bFound;
	}

	public static double[] insertIntoArray(double dValue, int iIndex, double[] arr)
	{
		// A negative index returns the same array reference unchanged, without allocating a new
		// one.
		if (iIndex < 0)
			return arr;

		double[] result = new double[arr.Length+1];
		int start=0, end=0;

		end = 0;
		// end walks the output array and start walks the input array. At iIndex the value is
		// written and start is held back one step, so later elements shift right by one. For
		// [1,3], index 1 and value 2, the output is [1,2,3].
		for (end=0; end<result.Length; end++)
		{
			if (end == iIndex)
			{
				result[start] = dValue;
				start--;
			}
			else
			{
				if (start < arr.Length)
					result[end] = arr[start];
			}
			start++;
		}

		// case where insert at end of array.
		if (start == end)
			result[end-1] = dValue;

		return result;
	}
	#endregion

	#endregion

	#region File/Write Helpers

	private static int MaxDataSize(double[][] dArrs)
	{
		// paranoia check anyway.
		if (dArrs==null)
			throw new ArgumentNullException("dArrs", "Data Arrays cannot be null.");

		// An empty outer array gives 0 rows. Otherwise the result is the length of the longest
		// inner array.
		if (dArrs.Length==0)
			return 0;

		int result = dArrs[0].Length;
		foreach (double[] d in dArrs)
			if (d.Length>result)
				result = d.Length;
		return result;
	}

	public static void WriteToFile(string fileName, double[][] dArrs, string[] names)
	{
		const string COMMA = ", ";

		if (dArrs.Length != names.Length)
			throw new ArgumentException("Each data array must have a name entry.");
		// Each array becomes one column, headed by its name. Shorter columns are padded with
		// blanks up to the longest array's length, and every cell, headers included, is followed
		// by ", ".
		if (dArrs.Length==0)
			throw new ArgumentException("There must be at least one data array.");

		StreamWriter stream = null;

		try
		{
			int maxdata = MaxDataSize(dArrs);
			stream = new StreamWriter(fileName);
			if (stream == null)
				throw new Exception("Could not initialise stream.");
			
			// write out the names.
			for (int y=0; y<names.Length; y++)
				stream.Write(names[y]+COMMA);
			stream.WriteLine();

			//write out the data by line.
			for (int x=0; x<maxdata; x++)
			{
				for (int y=0; y<dArrs.Length; y++)
				{
					if (dArrs[y].Length > x)
						stream.Write(dArrs[y][x].ToString()+COMMA);
					else
						stream.Write("  "+COMMA);
				}
				// create a new line
				stream.WriteLine();
			}
			stream.Close();
		}
		catch (Exception)
		{
			// Any failure, including failing to open the file, closes the stream if it was opened
			// and then returns normally, so the caller gets no signal that the write failed.
			if (stream!=null)
				stream.Close();
			// fail silently.
		}
	}
	#endregion
}
