/*
 * Holds the data and drawing attributes of a single chart line, together with a collection that
 * reports each change to its contents. PlotD keeps the series values as PointD points and,
 * separately, screen Point coordinates that stay null until assigned through PlotPoints. Every
 * constructor that takes points, and the matching setters, demand a non-null name, a colour other
 * than Color.Empty and at least two points. PlotDCollection overrides the Collection<T> hooks, so
 * Add, Insert, indexer assignment, Remove and Clear each raise the changed event after the
 * underlying list has been updated, passing the operation, the plot and its index.
 */
using System;
using System.Drawing;
using System.Collections.ObjectModel;

namespace OBTEDOR.Chart
{
    public class PlotDCollection : Collection<PlotD>
    {
        /// <summary>
        /// Null while nobody has subscribed, which is why each override checks it before invoking.
        /// </summary>
        public event EventHandler<PlotDCollectionChangedEventArgs> changed;

        /// <summary>
        /// Reached through Add and Insert; the event carries the index the plot now occupies, which
        /// is Count-1 for an Add.
        /// </summary>
        protected override void InsertItem(int index, PlotD newItem)
        {
            base.InsertItem(index, newItem);
            if (changed != null)
                changed(this, new PlotDCollectionChangedEventArgs(ChangeType.Added, newItem, index));
        }

        /// <summary>
        /// Reached through the indexer setter; the event reports the new plot only, since the
        /// displaced one is not kept.
        /// </summary>
        protected override void SetItem(int index, PlotD newItem)
        {
            base.SetItem(index, newItem);
            if (changed != null)
                changed(this, new PlotDCollectionChangedEventArgs(ChangeType.Replaced, newItem, index));
        }

        protected override void RemoveItem(int index)
        {
            // The plot is read before removal because afterwards that index holds the following
            // item or is out of range.
            PlotD item = Items[index];
            base.RemoveItem(index);

            if (changed != null)
                changed(this, new PlotDCollectionChangedEventArgs(ChangeType.Removed, item, index));
        }

        protected override void ClearItems()
        {
            // Clearing has no single item, so the event carries null and index -1; handlers must
            // check ChangeType before using either field.
            base.ClearItems();
            if (changed != null)
                changed(this, new PlotDCollectionChangedEventArgs(ChangeType.Cleared, null, -1));
        }
    } // end PlotDCollection    


    /// <summary>
    /// Read-only record of one change, set once by the constructor: the operation, the plot
    /// involved and its position.
    /// </summary>
    public class PlotDCollectionChangedEventArgs : EventArgs
    {
        public readonly int ChangedIndex;
        public readonly PlotD ChangedItem;
        public readonly ChangeType ChangeType;

        public PlotDCollectionChangedEventArgs(ChangeType change, PlotD item, int index)
        {
            this.ChangedIndex = index;
            this.ChangeType = change;
            this.ChangedItem = item;
        }
    } // end PlotDCollectionChangedEventArgs

    public class PlotD
    {
        /// <summary>
        /// Series values in data units; each coordinate is nullable, so a point may lack X or Y.
        /// </summary>
        private PointD[] mActualPoints;
        /// <summary>
        /// No constructor sets this field, so it stays null until the PlotPoints setter runs.
        /// </summary>
        private System.Drawing.Point[] mPlotPoints;
        private string mName;
        private Color mColor;
        private bool mHighlight;
        private string mToolTip;
        /// <summary>
        /// Not validated: every constructor and the DashPattern setter accept null here.
        /// </summary>
        private float[] mDashPattern;
        private string mLegendToolTip;

        /// <summary>
        /// Builds a placeholder plot with empty strings and black and without the checks the other
        /// constructors apply, so ActualPoints reads null until it is assigned.
        /// </summary>
        public PlotD()
        {
            this.mToolTip = "";
            this.mActualPoints = null;
            this.mPlotPoints = null;
            this.mName = "";
            this.mColor = Color.Black;
            this.mHighlight = false;
            this.mDashPattern = null;
            this.mLegendToolTip = "";
        }

        /// <summary>
        /// The checks run in the order null data, null name, point count, colour, so a null array
        /// fails before its length is read; a one-point array with a valid name throws on
        /// actualPoints.
        /// </summary>
        public PlotD(PointD[] actualPoints, string name, Color plotColour,
             float[] dashPattern)
        {
            if (actualPoints == null)
                throw new ArgumentException("Plot data can not be null.",
                 "actualPoints");

            if (name == null)
                throw new ArgumentException("A plot cannot have a null name.",
                 "name");

            if (actualPoints.Length < 2)
                throw new ArgumentException(
                 "Plot data must consist of at least 2 points.",
                 "actualPoints");
            if (plotColour == Color.Empty)
                throw new ArgumentException("A valid 'Color' object must be " +
                 "defined for a plot.", "plotColour");

            this.mDashPattern = dashPattern;
            this.mToolTip = "";
            this.mActualPoints = actualPoints;
            this.mName = name;
            this.mColor = plotColour;
            this.mHighlight = false;
        }

        /// <summary>
        /// Same checks as the dash-pattern overload, with the dash pattern left null.
        /// </summary>
        public PlotD(PointD[] actualPoints, string name, Color plotColour)
        {
            if (actualPoints == null)
                throw new ArgumentException("Plot data can not be null.",
                 "actualPoints");

            if (name == null)
                throw new ArgumentException("A plot cannot have a null name.",
                 "name");

            if (actualPoints.Length < 2)
                throw new ArgumentException(
                 "Plot data must consist of at least 2 points.",
                 "actualPoints");
            if (plotColour == Color.Empty)
                throw new ArgumentException("A valid 'Color' object must be " +
                 "defined for a plot.", "plotColour");

            this.mDashPattern = null;
            this.mToolTip = "";
            this.mActualPoints = actualPoints;
            this.mName = name;
            this.mColor = plotColour;
            this.mHighlight = false;
        }

        /// <summary>
        /// Adds a point tip that must not be null; pass string.Empty for no tip. The legend tip
        /// starts empty.
        /// </summary>
        public PlotD(PointD[] actualPoints, string name, Color plotColour,
             string pointTip, float[] dashPattern)
        {
            if (actualPoints == null)
                throw new ArgumentException("Plot data can not be null.",
                 "actualPoints");

            if (name == null)
                throw new ArgumentException("A plot cannot have a null name.",
                 "name");

            if (pointTip == null)
                throw new ArgumentException("A plot cannot have a null point tip, use string.empty.",
                 "pointTip");

            if (actualPoints.Length < 2)
                throw new ArgumentException(
                 "Plot data must consist of at least 2 points.",
                 "actualPoints");
            if (plotColour == Color.Empty)
                throw new ArgumentException("A valid 'Color' object must be " +
                 "defined for a plot.", "plotColour");

            this.mDashPattern = dashPattern;
            this.mLegendToolTip = "";
            this.mActualPoints = actualPoints;
            this.mName = name;
            this.mColor = plotColour;
            this.mHighlight = false;
            this.mToolTip = pointTip;
        }

        /// <summary>
        /// Same as the previous overload, but with the dash pattern left null.
        /// </summary>
        public PlotD(PointD[] actualPoints, string name, Color plotColour,
             string pointTip)
        {
            if (actualPoints == null)
                throw new ArgumentException("Plot data can not be null.",
                 "actualPoints");

            if (name == null)
                throw new ArgumentException("A plot cannot have a null name.",
                 "name");

            if (pointTip == null)
                throw new ArgumentException("A plot cannot have a null point tip, use string.empty.",
                 "pointTip");

            if (actualPoints.Length < 2)
                throw new ArgumentException(
                 "Plot data must consist of at least 2 points.",
                 "actualPoints");
            if (plotColour == Color.Empty)
                throw new ArgumentException("A valid 'Color' object must be " +
                 "defined for a plot.", "plotColour");

            this.mDashPattern = null;
            this.mLegendToolTip = "";
            this.mActualPoints = actualPoints;
            this.mName = name;
            this.mColor = plotColour;
            this.mHighlight = false;
            this.mToolTip = pointTip;
        }

        /// <summary>
        /// The fullest overload: it sets every attribute except Highlight, which starts false as it
        /// does in every constructor.
        /// </summary>
        public PlotD(PointD[] actualPoints, string name, Color plotColour,
             string pointTip, string legendToolTip, float[] dashPattern)
        {
            if (actualPoints == null)
                throw new ArgumentException("Plot data can not be null.",
                 "actualPoints");

            if (name == null)
                throw new ArgumentException("A plot cannot have a null name.",
                 "name");

            if (pointTip == null)
                throw new ArgumentException("A plot cannot have a null point tip, use string.empty.",
                 "pointTip");

            if (actualPoints.Length < 2)
                throw new ArgumentException(
                 "Plot data must consist of at least 2 points.",
                 "actualPoints");
            if (plotColour == Color.Empty)
                throw new ArgumentException("A valid 'Color' object must be " +
                 "defined for a plot.", "plotColour");

            this.mDashPattern = dashPattern;
            this.mLegendToolTip = legendToolTip;
            this.mActualPoints = actualPoints;
            this.mName = name;
            this.mColor = plotColour;
            this.mHighlight = false;
            this.mToolTip = pointTip;
        }

        /// <summary>
        /// Same as the fullest overload, but with the dash pattern left null.
        /// </summary>
        public PlotD(PointD[] actualPoints, string name, Color plotColour,
             string pointTip, string legendToolTip)
        {
            if (actualPoints == null)
                throw new ArgumentException("Plot data can not be null.",
                 "actualPoints");

            if (name == null)
                throw new ArgumentException("A plot cannot have a null name.",
                 "name");

            if (pointTip == null)
                throw new ArgumentException("A plot cannot have a null point tip, use string.empty.",
                 "pointTip");

            if (actualPoints.Length < 2)
                throw new ArgumentException(
                 "Plot data must consist of at least 2 points.",
                 "actualPoints");
            if (plotColour == Color.Empty)
                throw new ArgumentException("A valid 'Color' object must be " +
                 "defined for a plot.", "plotColour");

            this.mDashPattern = null;
            this.mLegendToolTip = legendToolTip;
            this.mActualPoints = actualPoints;
            this.mName = name;
            this.mColor = plotColour;
            this.mHighlight = false;
            this.mToolTip = pointTip;
        }

        /// <summary>
        /// The setter keeps the caller's array itself, so later edits to its elements show through
        /// this plot. The getter can return null before the first assignment.
        /// </summary>
        public Point[] PlotPoints
        {
            get
            {
                return this.mPlotPoints;
            }
            set
            {
                if (value == null)
                    throw new ArgumentException(
                     "Plot data can not be null.");

                if (value.Length < 2)
                    throw new ArgumentException(
                     "Plot data must consist of at least 2 points.");

                this.mPlotPoints = value;
            }
        }

        /// <summary>
        /// Enforces the same two-point minimum as the constructors, so a plot built from data
        /// always holds at least two PointD values.
        /// </summary>
        public PointD[] ActualPoints
        {
            get
            {
                return this.mActualPoints;
            }
            set
            {
                if (value == null)
                    throw new ArgumentException(
                     "Plot data can not be null.");

                if (value.Length < 2)
                    throw new ArgumentException(
                     "Plot data must consist of at least 2 points.");

                this.mActualPoints = value;
            }
        }

        public string Name
        {
            get
            {
                return this.mName;
            }
            set
            {
                if (value == null)
                    throw new ArgumentException(
                     "A plot cannot have a null name.");

                this.mName = value;
            }
        }

        /// <summary>
        /// Backed by the same field the constructors fill from pointTip.
        /// </summary>
        public string PointTip
        {
            get
            {
                return this.mToolTip;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Point tip cannot be null, use string.empty.");

                this.mToolTip = value;
            }
        }

        public string LegendTip
        {
            get
            {
                return this.mLegendToolTip;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Legend tip cannot be null, use string.empty.");

                this.mLegendToolTip = value;
            }
        }

        public float[] DashPattern
        {
            get
            {
                return this.mDashPattern;
            }
            set
            {
                this.mDashPattern = value;
            }
        }

        /// <summary>
        /// Unvalidated flag; it starts false in every constructor.
        /// </summary>
        public bool Highlight
        {
            get
            {
                return this.mHighlight;
            }
            set
            {
                this.mHighlight = value;
            }
        }

        public Color PlotColour
        {
            get
            {
                return this.mColor;
            }
            set
            {
                // Only Color.Empty itself is refused; a fully transparent colour made with
                // Color.FromArgb still passes, because Color equality also compares how the colour
                // was created.
                if (value == System.Drawing.Color.Empty)
                    throw new ArgumentException("A valid 'Color' object must be " +
                     "defined for a plot.");

                this.mColor = value;
            }
        }
    }
}
