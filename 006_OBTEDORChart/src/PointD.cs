/*
 * Represents a chart data point whose coordinates are nullable decimals, so either axis may be
 * absent. The == and != operators and both Equals overloads treat two null coordinates as equal
 * and a null against a value as unequal. GetHashCode is consistent with them, because equal points
 * combine identical coordinate hashes.
 */
using System;

namespace OBTEDOR.Chart
{
    public struct PointD
    {
        private decimal? mX;
        private decimal? mY;
        public decimal? X
        {
            get { return mX; }
            set { mX = value; }
        }
        public decimal? Y
        {
            get { return mY; }
            set { mY = value; }
        }

        /// <summary>
        /// The default value, with X and Y both null, so it compares equal to new PointD(null,
        /// null).
        /// </summary>
        public static readonly PointD Empty;
        public PointD(decimal? X, decimal? Y)
        {
            this.mX = X;
            this.mY = Y;
        }

        public static bool operator !=(PointD left, PointD right)
        {
            // For (1, null) against (1, 2), the X test passes and the Y test returns true because
            // only one side has a value.
            if (left.X != right.X || left.X.HasValue != right.X.HasValue)
            {
                return true;
            }
            if (left.Y != right.Y || left.Y.HasValue != right.Y.HasValue)
            {
                return true;
            }
            return false;
        }

        public static bool operator ==(PointD left, PointD right)
        {
            if (left.X == right.X && left.X.HasValue == right.X.HasValue)
            {
                if (left.Y == right.Y && left.Y.HasValue == right.Y.HasValue)
                {
                    return true;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // A null coordinate hashes to 0, and XOR ignores order and cancels repeats, so (2, 7)
            // and (7, 2) collide, and (3, 3) hashes the same as Empty.
            return mX.GetHashCode() ^ mY.GetHashCode();
        }
        #region Equals
        public bool Equals(PointD p)
        {
            if ((object)p == null)
            {
                return false;
            }
            // Nullable Equals is true for two nulls, which matches the == operator.
            if (this.X.Equals(p.X))
            {
                if (this.Y.Equals(p.Y))
                {
                    return true;
                }
            }
            return false;
        }
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is PointD))
            {
                return false;
            }
            PointD p = (PointD)obj;
            if ((object)p == null)
            {
                return false;
            }
            if (this.X.Equals(p.X))
            {
                if (this.Y.Equals(p.Y))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
