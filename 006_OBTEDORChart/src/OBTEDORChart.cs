using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace OBTEDOR.Chart
{
    [ToolboxBitmap(typeof(OBTEDORChart), "ChartIcon.png")]
    [ToolboxItemFilter("System.Windows")]
    public partial class OBTEDORChart : UserControl
    {
        #region Properties
        /// <summary>
        /// The title displayed on the chart.
        /// </summary>
        [Category("Plot"), Description("The title displayed on the chart."), DefaultValue("")]
        public string Title { get { return chartTitle; } set { chartTitle = value; } }

        /// <summary>
        /// The font used to display the chart title.
        /// </summary>
        [Category("Plot"), Description("The font used to display the chart title."), DefaultValue("GenericSansSerif, 10")]
        public Font TitleFont
        {
            get { return titleFont; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("TitleFont", "Font cannot be null");
                }
                titleFont = value;
            }
        }

        /// <summary>
        /// The colour of the Chart title when it is displayed.
        /// </summary>
        [Category("Plot"), Description("The colour of the Chart title when it is displayed."), DefaultValue(typeof(Color), "Black")]
        public Color TitleFontColor
        {
            get { return titleFontColor; }
            set { titleFontColor = value; }
        }

        /// <summary>
        /// The font used to display the axis.
        /// </summary>
        [Category("Plot"), Description("The font used to display the axis."), DefaultValue("GenericSansSerif, 8")]
        public Font AxisFont
        {
            get { return axisFont; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("AxisFont", "Font cannot be null");
                }
                axisFont = value;
            }
        }

        /// <summary>
        /// The colour of the Chart axis labels when they are displayed.
        /// </summary>
        [Category("Plot"), Description("The colour of the Chart axis labels when they are displayed."), DefaultValue(typeof(Color), "Black")]
        public Color AxisFontColor
        {
            get { return axisFontColor; }
            set { axisFontColor = value; }
        }

        /// <summary>
        /// The font used to display the legend.
        /// </summary>
        [Category("Plot"), Description("The font used to display the legend."), DefaultValue("GenericSansSerif, 8")]
        public Font LegendFont
        {
            get { return legendFont; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("LegendFont", "Font cannot be null");
                }
                legendFont = value;
            }
        }

        /// <summary>
        /// The colour of the Chart legend labels when they are displayed.
        /// </summary>
        [Category("Plot"), Description("The colour of the Chart legend labels when they are displayed."), DefaultValue(typeof(Color), "Black")]
        public Color LegendFontColor
        {
            get { return legendFontColor; }
            set { legendFontColor = value; }
        }

        /// <summary>
        /// The font used to display the scale points.
        /// </summary>
        [Category("Plot"), Description("The font used to display the scale points."), DefaultValue("GenericSansSerif, 7")]
        public Font ScaleFont
        {
            get { return scaleFont; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("ScaleFont", "Font cannot be null");
                }
                scaleFont = value;
            }
        }

        /// <summary>
        /// The colour of the Chart scale labels when they are displayed.
        /// </summary>
        [Category("Plot"), Description("The colour of the Chart scale labels when they are displayed."), DefaultValue(typeof(Color), "Black")]
        public Color ScaleFontColor
        {
            get { return scaleFontColor; }
            set { scaleFontColor = value; }
        }

        /// <summary>
        /// The label displayed on the Y axis.
        /// </summary>
        [Category("Plot"), Description("The label displayed on the Y axis."), DefaultValue("")]
        public string yAxisLabel { get { return yAxisLbl; } set { yAxisLbl = value; } }
        /// <summary>
        /// The label displayed on the X axis.
        /// </summary>
        [Category("Plot"), Description("The label displayed on the X axis."), DefaultValue("")]
        public string xAxisLabel { get { return xAxisLbl; } set { xAxisLbl = value; } }
        /// <summary>
        /// The colour of the legend border when it is displayed.
        /// </summary>
        [Category("Plot"), Description("The colour of the legend border when it is displayed."), DefaultValue(typeof(Color), "Black")]
        public Color LegendBorderColor { get { return legBord; } set { legBord = value; } }
        /// <summary>
        /// The colour of the zoom box when it is displayed.
        /// </summary>
        [Category("Plot"), Description("The colour of the zoom box when it is displayed."), DefaultValue(typeof(Color), "LightGray")]
        public Color ZoomBoxColour { get { return zoomCol; } set { zoomCol = value; } }
        /// <summary>
        /// The colour of the grid lines when they are displayed.
        /// </summary>
        [Category("Plot"), Description("The colour of the grid lines when they are displayed."), DefaultValue(typeof(Color), "LightGray")]
        public Color GridColour { get { return gridCol; } set { gridCol = value; } }
        /// <summary>
        /// The colour of the 0,0 axis when it is displayed.
        /// </summary>
        [Category("Plot"), Description("The colour of the 0,0 axis when it is displayed."), DefaultValue(typeof(Color), "Black")]
        public Color AxisColour { get { return axisCol; } set { axisCol = value; } }
        /// <summary>
        /// The smoothing mode of the graphics.
        /// </summary>
        [Category("Plot"), Description("The smoothing mode of the graphics."), DefaultValue(typeof(SmoothingMode), "HighQuality")]
        public SmoothingMode GraphicsSmoothing
        { 
            get { return plotSmoothingMode; }
            set
            {
                if (value != SmoothingMode.Invalid)
                {
                    plotSmoothingMode = value;
                }
                else
                {
                    throw new ArgumentException("Parameter not valid.", "GraphicsSmoothing");
                }
            }
        }

        /// <summary>
        /// The maximum value for the Y Axis.
        /// </summary>
        [Category("Plot"), Description("The maximum value for the Y Axis."), DefaultValue("null")]
        public decimal? MaximumYAxis { get { return maxYAxis; } set { maxYAxis = value; } }

        /// <summary>
        /// The maximum value for the X Axis.
        /// </summary>
        [Category("Plot"), Description("The maximum value for the X Axis."), DefaultValue("null")]
        public decimal? MaximumXAxis { get { return maxXAxis; } set { maxXAxis = value; } }

        /// <summary>
        /// The minimum value for the X Axis.
        /// </summary>
        [Category("Plot"), Description("The minimum value for the X Axis."), DefaultValue("null")]
        public decimal? MinimumXAxis { get { return minXAxis; } set { minXAxis = value; } }

        /// <summary>
        /// The minimum value for the Y Axis.
        /// </summary>
        [Category("Plot"), Description("The minimum value for the Y Axis."), DefaultValue("null")]
        public decimal? MinimumYAxis { get { return minYAxis; } set { minYAxis = value; } }

        /// <summary>
        /// True if the plot data is displayed using a smoothing technique.
        /// </summary>
        [Category("Plot"), Description("True if the plot data is displayed using a smoothing technique."), DefaultValue("false")]
        public bool DataSmoothing
        {
            get
            {
                return graphSmoothing;
            }
            set
            {
                graphSmoothing = value;
            }
        }

        /// <summary>
        /// The number of points that appear on the axis scales.
        /// </summary>
        [Category("Plot"), Description("The number of points that appear on the axis scales."), DefaultValue("5")]
        public int ScalePoints
        {
            get { return noPoints; }
            set
            {
                if (value >= 0)
                {
                    noPoints = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("ScalePoint", "Number of points cannot be negative, use 0 to show no points.");
                }
            }
        }

        /// <summary>
        /// The width of the legend displayed with the graph.
        /// </summary>
        [Category("Plot"), Description("The width of the legend displayed with the graph."), DefaultValue("150")]
        public int LegendWidth
        {
            get { return legRect.Width; }
            set
            {
                if (value >= 0)
                {
                    legRect.Width = value;
                    if (Visible)
                    {
                        CalcSizeAndPosition();
                        Invalidate();
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException("LegendWidth", "Width must not be less than 0.");
                }
            }
        }

        /// <summary>
        /// Show or hide the legend.
        /// </summary>
        [Category("Plot"), Description("Show or hide the legend."), DefaultValue("true")]
        public bool LegendVisible
        {
            get { return showLegend; }
            set
            {
                showLegend = value;
                if (Visible)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The plots that appear on the graph.
        /// </summary>
        public PlotDCollection Plots;

        /// <summary>
        /// The string marker representing the X value in the tip string.
        /// </summary>
        public const string xValueTipMarker = "<X>";

        /// <summary>
        /// The string marker representing the Y value in the tip string.
        /// </summary>
        public const string yValueTipMarker = "<Y>";
        #endregion

        #region Private Variables
        private System.Drawing.Font axisFont = new Font(FontFamily.GenericSansSerif, 8f);
        private Color axisFontColor = Color.Black;
        private Font legendFont = new Font(FontFamily.GenericSansSerif, 8f);
        private Color legendFontColor = Color.Black;
        private Font titleFont = new Font(FontFamily.GenericSansSerif, 10F);
        private Color titleFontColor = Color.Black;
        private Font scaleFont = new Font(FontFamily.GenericSansSerif, 7f);
        private Color scaleFontColor = Color.Black;

        private PointD maxActualPoint; //Maximum physical point reached.
        private PointD minActualPoint;//Minimum physical point reached.
        private Point maxControlPoint;//Max point on the control that the plot can reach.
        private Point minControlPoint;//Min point on the control that the plot can reach.

        private Point mouseDownStart = Point.Empty;
        private Point mouseDownCurrent = Point.Empty;
        private bool mouseDown = false;

        private int highlightPlotIndex = -1;
        private int noPoints = 5;

        private SolidBrush zoomBoxBrush;
        private Cursor magCursor;
        private SolidBrush axisTextBrush;
        private SolidBrush titleTextBrush;
        private SolidBrush scaleTextBrush;
        private SolidBrush legendTextBrush;

        private bool graphSmoothing;
        private SmoothingMode plotSmoothingMode = SmoothingMode.HighQuality;

        private ToolTip tip;
        private string xAxisLbl = "";//Label to appear below the X axis.
        private string yAxisLbl = "";//Label to appear beside the Y axis.
        private string chartTitle = "";//Title to appear above the chart.
        private Point tipPoint; //Point which is considered the one being tipped.
        private Cursor saveCursor = Cursors.Default;

        private Color axisCol = Color.Black;
        private Color gridCol = Color.LightGray;
        private Color zoomCol = Color.LightGray;
        private Color legBord = Color.Black;
        private bool showLegend = true;
        private Rectangle legRect = new Rectangle(0, 0, 150, 150);

        decimal? minYAxis = null;
        decimal? minXAxis = null;
        decimal? maxYAxis = null;
        decimal? maxXAxis = null;

        [Flags]
        enum PointsUpdate : short {None = 0, Max = 1, Min = 2}
        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the chart control.
        /// </summary>
        public OBTEDORChart()
        {
            InitializeComponent();

            Plots = new PlotDCollection();
            Plots.changed += new EventHandler<PlotDCollectionChangedEventArgs>(PlotFChangedHandler);

            maxActualPoint = PointD.Empty;
            minActualPoint = PointD.Empty;

            mouseDownStart = Point.Empty;
            mouseDownCurrent = Point.Empty;

            magCursor = new Cursor(this.GetType(), "MAGNIFY.CUR");

            tipPoint = Point.Empty;
            tip = new ToolTip();
            tip.UseFading = false;
            tip.UseAnimation = false;
            tip.InitialDelay = 2000;
            tip.ReshowDelay = 2000;
        }

        /// <summary>
        /// Exports a bitmap of the chart from the Paint method.
        /// </summary>
        /// <returns></returns>
        public Bitmap ExportToBitmap()
        {
            Bitmap bmp = new Bitmap(this.Width, this.Height);
            if (Plots == null || Plots.Count  == 0)
            {
                this.DrawToBitmap(bmp, new Rectangle(0, 0, this.Width, this.Height));
            } 
            else
            {
                for(int i = 0; i <= Plots.Count; i++)
                {
                    this.DrawToBitmap(bmp, new Rectangle(0,0, this.Width, this.Height));
                }
            }
            return bmp;
        }

        #endregion

        #region Plot collection handlers

        void PlotFChangedHandler(object source, PlotDCollectionChangedEventArgs e)
        {
            if (e.ChangeType == ChangeType.Added)
            {
                //Have to see if the maximum actual points change just by adding.
                PointD origMaxPoint = maxActualPoint;
                PointD origMinPoint = minActualPoint;

                // Adding a plot can only widen the bounds, so only the new plot's points are
                // merged into the current max and min.
                maxActualPoint = MaxPoint(e.ChangedItem.ActualPoints, maxActualPoint);
                minActualPoint = MinPoint(e.ChangedItem.ActualPoints, minActualPoint);

                // User-set axis limits override the data bounds. This runs after the merge, or the
                // data would overwrite them.
                checkUserSetLimits();

                // If the bounds changed, every plot's screen points are stale. Otherwise only the
                // added plot needs mapping.
                if (!origMaxPoint.Equals(maxActualPoint) || !origMinPoint.Equals(minActualPoint))
                    CalcAdjustedPoints();
                else
                    CalcAdjustedPoints(e.ChangedIndex);
            }
            else if(e.ChangeType == ChangeType.Cleared)
            {
                //Clear the boundaries.
                maxActualPoint = PointD.Empty;
                minActualPoint = PointD.Empty;

                // Clearing also ends any zoom, since the zoomed bounds were reset along with the
                // data.
                cmdEndZoom.Visible = false; 
            }
            else
            {
                //Recalculate the boundaries and adjust all points.
                if (ReCalcBorderPoints() != PointsUpdate.None)
                    CalcAdjustedPoints();
            }

            if (Visible)
                Invalidate();
        }
        /// <summary>
        /// Check if user set limits are for the plot or restore the original from the points.
        /// </summary>
        private void checkUserSetLimits()
        {
            // Each limit replaces only its own coordinate. Unset limits keep the value taken from
            // the data.
            if (minYAxis != null)
            {
                minActualPoint.Y = minYAxis.Value;
            }
            if (minXAxis != null)
            {
                minActualPoint.X = minXAxis.Value;
            }
            if (maxYAxis != null)
            {
                maxActualPoint.Y = maxYAxis.Value;
            }
            if (maxXAxis != null)
            {
                maxActualPoint.X = maxXAxis.Value;
            }
        }
        /// <summary>
        /// Takes all the points and recalculates the borders max - min.
        /// </summary>
        /// <returns></returns>
        private PointsUpdate ReCalcBorderPoints() 
        {
            PointD origMaxPoint = maxActualPoint;
            PointD origMinPoint = minActualPoint;

            // The bounds start Empty and each plot with points widens them, so with no plots
            // left they stay Empty.
            maxActualPoint = PointD.Empty;
            minActualPoint = PointD.Empty;
            if (Plots.Count > 0)
            {
                foreach (PlotD plot in Plots)
                {
                    maxActualPoint = MaxPoint(plot.ActualPoints, maxActualPoint);
                    minActualPoint = MinPoint(plot.ActualPoints, minActualPoint);
                }
            }
            checkUserSetLimits();
            PointsUpdate retVal = PointsUpdate.None;
            // The flags tell callers which bound moved. Callers here only test for None to decide
            // whether to remap.
            if (!origMaxPoint.Equals(maxActualPoint))
                retVal = retVal | PointsUpdate.Max;
            if (!origMinPoint.Equals(minActualPoint))
                retVal = retVal | PointsUpdate.Min;
            return retVal;
        }
        #endregion

        #region Actual and euclid calculations.

        /// <summary>
        /// Returns the euclidean distance between two points. |p1-p2|.
        /// </summary>
        /// <param name="p1">First Point</param>
        /// <param name="p2">Second Point</param>
        /// <returns>Euclidean distance</returns>
        private static decimal EuclidDistance(Point p1, Point p2)
        {
            decimal sqA = (p2.X - p1.X) * (p2.X - p1.X);
            decimal sqB = (p2.Y - p1.Y) * (p2.Y - p1.Y);
            return (decimal)Math.Sqrt((double)(sqA + sqB));
        }

        /// <summary>
        /// Returns the euclidean distance between two points. |p1-p2|.
        /// </summary>
        /// <param name="p1">First Point</param>
        /// <param name="p2">Second Point</param>
        /// <returns>Euclidean distance</returns>
        private static decimal EuclidDistance(PointD p1, PointD p2)
        {
            decimal sqA = (p2.X.Value - p1.X.Value) * (p2.X.Value - p1.X.Value);
            decimal sqB = (p2.Y.Value - p1.Y.Value) * (p2.Y.Value - p1.Y.Value);
            return (decimal)Math.Sqrt((double)(sqA + sqB));
        }

        /// <summary>
        /// Calculate the points on the control.
        /// </summary>
        private bool CalcAdjustedPoints(int plotID)
        {
            if (Plots == null)
                return false;

            if (Plots.Count == 0)
                return false;

            Point[] points;
            PointD[] actual = Plots[plotID].ActualPoints;
            points = new Point[actual.Length];
            for (int i = 0; i < actual.Length; i++)
            {
                PointD p = actual[i];

                // Throws on a null coordinate. The all-plots overload swallows it, which leaves
                // that plot's earlier PlotPoints in place.
                if (p.X != null && p.Y != null)
                    points[i] = ControlPointDromActual(p);
                else
                    throw new Exception("Point " + i + " of plot " + Plots[plotID].Name + " is null.");
            }

            // PlotPoints stays index-aligned with ActualPoints. GetClosePoint relies on the same
            // index i in both arrays.
            Plots[plotID].PlotPoints = points;
            
            return true;
        }
        /// <summary>
        /// Calculates points between two points.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="interpNum">Number of points to be interpolated between two points.</param>
        /// <returns></returns>
        public static PointD[] InterpolatePoints(PointD[] points, int interpNum)
        {
            if (points == null || points.Length < 2 || interpNum <= 0)
            {
                return points;
            }

            // Each gap between two source points gains interpNum points plus its end point, so the
            // result has (n-1)*interpNum + n entries. Example: 3 points with interpNum 2 give 2*2
            // + 3 = 7 points.
            int newLength = (points.Length - 1) * interpNum + points.Length;
            PointD[] interpPoints = new PointD[newLength];
            PointD offset;
            int i = 0;
            interpPoints[0] = points[i];
            // j walks in steps of interpNum + 1 so that each pass fills one gap: interpNum
            // generated points, then the next source point at j + interpNum.
            for (int j = 1; j < interpPoints.Length; j += interpNum + 1)
            {
                offset = CalcOffset(points[i], points[i + 1], interpNum + 1);
                for (int k = 0; k < interpNum; k++)
                {
                    // The gap is split into interpNum + 1 equal steps. Example: from (0,0) to
                    // (4,0) with interpNum 3, offset is 1 and the points are 1, 2, 3, then the end
                    // point 4.
                    interpPoints[j + k] = new PointD(points[i].X + (offset.X * (k + 1)),
                                                     points[i].Y + (offset.Y * (k + 1)));
                }
                i++;
                interpPoints[j + interpNum] = points[i];
            }
            return interpPoints;
        }

        /// <summary>
        /// Calculates points between the points that have a distance gap more than the one stated.
        /// </summary>
        /// <param name="points">The points</param>
        /// <param name="interpNum">Number of points to be interpolated between two points.</param>
        /// <param name="gap">The distance between points that if more thenthe gap interpNum points are generated.</param>
        /// <returns>Array of new points</returns>
        public static PointD[] InterpolatePoints(PointD[] points, int interpNum, decimal gap)
        {
            if (points == null || points.Length < 2 || interpNum <= 0 || gap <= 0)
            {
                return points;
            }

            List<PointD> interpPoints = new List<PointD>();
            PointD offset;
            int i = 0;
            interpPoints.Add(points[i]);
            // j only counts the gaps. The source point used is i, which is advanced once per gap.
            for (int j = 1; j < points.Length; j++)
            {
                // Only gaps at least as long as gap are filled. Shorter gaps keep just their end
                // point, so the result length varies with the data.
                if (EuclidDistance(points[i], points[i + 1]) >= gap)
                {
                    offset = CalcOffset(points[i], points[i + 1], interpNum + 1);
                    for (int k = 0; k < interpNum; k++)
                    {
                        interpPoints.Add(new PointD(points[i].X + (offset.X * (k + 1)),
                                                    points[i].Y + (offset.Y * (k + 1))));
                    }
                }
                i++;
                interpPoints.Add(points[i]);
            }

            return interpPoints.ToArray();
        }

        /// <summary>
        /// Calculates the offset from one point to another.
        /// </summary>
        /// <param name="p1">The one point.</param>
        /// <param name="p2">Other point.</param>
        /// <param name="parts">Number of parts that the difference between points needs to be compused off.</param>
        /// <returns></returns>
        private static PointD CalcOffset(PointD p1, PointD p2, int parts)
        {
            decimal x = p2.X.Value - p1.X.Value;
            decimal y = p2.Y.Value - p1.Y.Value;
            // parts must be non-zero. Both public callers reject interpNum <= 0 and pass
            // interpNum + 1. X and Y must be non-null, because .Value is read directly.
            return new PointD(x / parts, y / parts);
        }

        /// <summary>
        /// Calculate the points on the control.
        /// </summary>
        private bool CalcAdjustedPoints()
        {
            if (Plots == null)
                return false;

            for (int i = 0; i < Plots.Count; i++)
            {
                // A failure in one plot must not stop the others from being mapped.
                try
                {
                    CalcAdjustedPoints(i);
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Calculates the control point from an actual graphical point.
        /// </summary>
        /// <param name="p">The actual point. [NULL if not valid]</param>
        /// <returns></returns>
        private Point ControlPointDromActual(PointD p)
        {
            //Adjust to account for rounding problems when points are too close together.
            decimal xActDifference = Difference(minActualPoint.X, maxActualPoint.X);
            // Guards against division by zero, or by a tiny span, when all X values are almost
            // equal. With a span of 1, every point falls near the left edge.
            if (xActDifference < 0.00001M)
            {
                xActDifference = 1;
            }

            // Screen X grows with the actual X. The value's fraction of the actual span is mapped
            // onto the pixel width. Example: min 0, max 10, pixels 50..450, and x = 5 gives 50 +
            // 0.5*400 = 250.
            int x = (int)((((((decimal)minControlPoint.X + (((p.X - minActualPoint.X) / xActDifference) * Difference(minControlPoint.X, maxControlPoint.X)))))));

            decimal yActDifference = Difference(minActualPoint.Y, maxActualPoint.Y);
            // This check is on exact zero only, unlike the X check above. A tiny non-zero Y span
            // can still give huge quotients, and the (int) cast then overflows.
            if (yActDifference == 0)
            {
                yActDifference = 1;
            }

            // Screen Y grows downward, so the offset is subtracted from minControlPoint.Y, which
            // is the bottom edge. Larger values then appear higher.
            int y = (int)((((((decimal)minControlPoint.Y - (((p.Y - minActualPoint.Y) / yActDifference) * Difference(minControlPoint.Y, maxControlPoint.Y)))))));

            return new Point(x, y);
        }

        /// <summary>
        /// Calculates the physical point from a coordinate on the control.
        /// </summary>
        /// <param name="p">The control point</param>
        /// <returns></returns>
        private PointD ActualPointDromControl(Point p)
        {
            PointD output = PointD.Empty;
            // Returns PointD.Empty while no bounds exist, for example before any plot is added or
            // after Cleared. Callers test for Empty before using the result.
            if (minActualPoint != PointD.Empty && maxActualPoint != PointD.Empty)
            {
                // This reverses ControlPointDromActual. Y is subtracted for the same reason,
                // because screen Y is inverted. A zero pixel span here divides by zero.
                decimal x = (decimal)((minActualPoint.X + (((decimal)p.X - (decimal)minControlPoint.X)
                    / (decimal)Difference(minControlPoint.X, maxControlPoint.X)) * Difference(minActualPoint.X, maxActualPoint.X)));
                decimal y = (decimal)((minActualPoint.Y - (((decimal)p.Y - (decimal)minControlPoint.Y)
                    / (decimal)Difference(minControlPoint.Y, maxControlPoint.Y)) * Difference(minActualPoint.Y, maxActualPoint.Y)));

                output = new PointD(x, y);
            }
            return output;
        }

        /// <summary>
        /// Evaluates the max all the points and returns recomputed maximum.
        /// </summary>
        /// <param name="points">Points to recalculate maximum for.</param>
        /// <param name="curMax">Current maximum point.</param>
        /// <returns></returns>
        private PointD MaxPoint(PointD[] points, PointD curMax)
        {
            if (points == null || points.Length == 0)
                return curMax;

            PointD theMax;
            // An Empty current bound means no data yet, so the first point seeds the search.
            // Otherwise the existing bound only grows.
            if (curMax != PointD.Empty)
                theMax = curMax;
            else
                theMax = points[0];
            foreach (PointD p in points)
            {
                // Null coordinates are skipped. Comparisons on nullable decimals are false when
                // either side is null, so the extra null checks do not change the result.
                if (p.X > theMax.X && p.X != null && theMax.X != null)
                    theMax.X = p.X;
                if (p.Y > theMax.Y && p.Y != null && theMax.Y != null)
                    theMax.Y = p.Y;
            }
            return theMax;
        }
        /// <summary>
        /// Evaluates the min all the points and returns recomputed minimum.
        /// </summary>
        /// <param name="points">Points to recalculate minimum for.</param>
        /// <param name="curMin">Current mininmum point.</param>
        /// <returns></returns>
        private PointD MinPoint(PointD[] points, PointD curMin)
        {
            if (points == null || points.Length == 0)
                return curMin;

            PointD theMin;
            if (curMin != PointD.Empty)
                theMin = curMin;
            else
                theMin = points[0];
            foreach (PointD p in points)
            {
                if (p.X < theMin.X && p.X != null && theMin.X != null)
                    theMin.X = p.X;
                if (p.Y < theMin.Y && p.Y != null && theMin.Y != null)
                    theMin.Y = p.Y;
            }
            return theMin;
        }

        /// <summary>
        /// Evaluates the first decimals and then rounds at the 2nd decimal digit.
        /// </summary>
        /// <param name="interval">The interval to round of</param>
        /// <returns></returns>
        private decimal RoundInterval(decimal interval)
        {
            // RoundInterval keeps one significant digit. The integer part's digit count sets the
            // power of ten it rounds at. Example: 347 has 3 digits, so it rounds at 10^2 and gives
            // 300.
            int front = (int)interval;
            int firstNum = front.ToString().Length - 1;
            // Intervals below 10 have a one-digit integer part, so they are scaled up by 100000
            // first. This lets fractional intervals keep a leading digit. Example: 0.0347 becomes
            // 3470, rounds to 3000, and returns 0.03.
            if (firstNum == 0)
            {
                int cons =100000;
                interval *= cons;
                firstNum = ((int)interval).ToString().Length - 1;
                // Math.Round on decimal uses banker's rounding, so a leading 25 rounds to 20 while
                // 35 rounds to 40.
                interval = Math.Round(interval / (decimal)Math.Pow(10, firstNum)) * (decimal)Math.Pow(10, firstNum);
                interval = interval / cons;
            }
            else
            {
                interval = Math.Round(interval / (decimal)Math.Pow(10, firstNum)) * (decimal)Math.Pow(10, firstNum);
            }
            return interval;
        }

        private void CalcChartBounds()
        {
            minControlPoint = new Point(Margin.Left,
                this.ClientSize.Height - Margin.Bottom);
            maxControlPoint = new Point(ClientSize.Width - Margin.Right - legRect.Width,
                Margin.Top);
        }

        private Rectangle createRectangle(Point p1, Point p2)
        {
            Rectangle output = new Rectangle();
            if (p1.X > p2.X)
            {
                output.X = p2.X;
                output.Width = p1.X - p2.X;
            }
            else
            {
                output.X = p1.X;
                output.Width = p2.X - p1.X;
            }
            if (p1.Y > p2.Y)
            {
                output.Y = p2.Y;
                output.Height = p1.Y - p2.Y;
            }
            else
            {
                output.Y = p1.Y;
                output.Height = p2.Y - p1.Y;
            }

            return output;
        }

        /// <summary>
        /// Checks if the control point is over the legend.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private int LegendPlotIndex(Point p)
        {
            int index = -1;
            if (legRect.Contains(p))
            {
                if (Plots.Count > 0)
                {
                    // Each legend row height matches paintWholeLegend: the legend height minus
                    // half a legend font height, split evenly between the plots.
                    int itemh = ((int)((legRect.Height - ((int)(legendFont.Height * 0.5)))) / Plots.Count);
                    // The 2 pixels and the half font height offset the first row. A click in the
                    // top padding can give index 0 or a negative index, and callers accept only
                    // indexes from 0 up to Count-1.
                    index = ((p.Y - legRect.Y - 2 - ((int)(legendFont.Height * 0.5))) / itemh);
                }
            }
            return index;
        }
        #endregion

        #region Painting methods

        /// <summary>
        /// Draws the actual lines/curve of the plots.
        /// </summary>
        /// <param name="e">The canvas.</param>
        private bool paintSpline(PaintEventArgs e)
        {
            bool plotLine = false;
            if (Plots != null)
            {
                if (Plots.Count != 0)
                {
                    int opacity = 255;//Opacity of the inactive lines.
                    // With a highlighted plot, all others are drawn at about a quarter opacity.
                    // The highlighted one keeps full opacity.
                    if (highlightPlotIndex >= 0)//If one is highlighted the others are ghosted.
                        opacity = 64;
                    Color plotCol;
                    Pen plotPen = null;
                    int plotID = 0;
                    foreach (PlotD plot in Plots)
                    {
                        if (plot.PlotPoints != null)
                        {
                            if (highlightPlotIndex != plotID)//Paint the highlighted one last and normally.
                            {
                                plotCol = Color.FromArgb(opacity, plot.PlotColour);
                            }
                            else
                            {
                                plotCol = Color.FromArgb(255, plot.PlotColour);
                            }

                            if (plot.Highlight == true)
                                plotPen = new Pen(plotCol, 2);
                            else
                                plotPen = new Pen(plotCol, 1);

                            if (plot.DashPattern != null)
                            {
                                plotPen.DashStyle = DashStyle.Custom;
                                plotPen.DashPattern = plot.DashPattern;
                            }

                            // DrawLines needs at least two points, so a single-point plot is not
                            // drawn.
                            if (plot.PlotPoints.Length >= 2)
                            {
                                try
                                {
                                    if (graphSmoothing)
                                    {
                                        // DrawCurve is used only from three points up. Two points
                                        // fall back to straight lines.
                                        if (plot.PlotPoints.Length < 3)
                                        {
                                            e.Graphics.DrawLines(plotPen, plot.PlotPoints);
                                        }
                                        else
                                        {
                                            e.Graphics.DrawCurve(plotPen, plot.PlotPoints);
                                        }
                                    }
                                    else
                                    {
                                        e.Graphics.DrawLines(plotPen, plot.PlotPoints);
                                    }
                                    
                                }
                                catch (Exception)
                                {
                                }
                            }
                            plotPen.Dispose();
                        }
                        plotID++;
                    }

                    plotLine = true;
                }
            }

            return plotLine;
        }

        private bool paintWholeLegend(Graphics canvas)
        {
            int itemCount = Plots.Count;
            int legfon = (int)(LegendFont.Height * 0.5);
            int mHeight = ClientSize.Height - Margin.Top - Margin.Bottom;
            int horw = 30;
            int gap = 10;
            int rbor = 2;
            
            foreach(PlotD plot in Plots)
            {
                int w = (int)canvas.MeasureString(plot.Name, legendFont).Width;
                w += horw + gap + 2 * rbor;
                // A name wider than the legend grows the legend and recalculates the layout during
                // paint. Invalidate queues another paint with the new width, and the width never
                // shrinks again.
                if (showLegend && Convert.ToInt32(w) > legRect.Width)//set the size to cover the long string.
                {
                    legRect.Width = Convert.ToInt32(w);

                    CalcSizeAndPosition();
                    Invalidate();
                }
            }

            // Allows one more row than there are plots for padding, capped at the plot area
            // height.
            int recHeight = ((itemCount + 1) * ((this.Font.Height + legfon)));
            if (recHeight > mHeight)
                recHeight = mHeight;
            legRect.Height = recHeight;

            // The height is set even with no plots, so LegendPlotIndex sees a consistent
            // rectangle.
            if (itemCount == 0)
                return false;

            int spH = legRect.Height - legfon;
            int itemH = spH / itemCount;
            int hordisp = legRect.X + rbor;
            using (SolidBrush grayBr = new SolidBrush(this.BackColor))
                canvas.FillRectangle(grayBr, legRect);
            using (Pen borderPen = new Pen(legBord))
                canvas.DrawRectangle(borderPen, legRect);

            //Draw plot samples.
            Pen p;
            int yPos = 0;
            for (int i = 0; i < Plots.Count; i++)
            {
                if (Plots[i].Highlight)
                    p = new Pen(Plots[i].PlotColour, 4);
                else
                    p = new Pen(Plots[i].PlotColour, 2);

               
                if (Plots[i].DashPattern != null)
                {
                    p.DashStyle = DashStyle.Custom;
                    p.DashPattern = Plots[i].DashPattern;
                }
                

                // Each sample line sits one font height below the top of its row. The name is
                // drawn half a font height above it, so the text centres on the line.
                yPos = legRect.Top + itemH * i + legendFont.Height;
                canvas.DrawLine(p, new Point(hordisp, yPos), new Point(hordisp + horw, yPos));
                canvas.DrawString(Plots[i].Name, legendFont, legendTextBrush, hordisp + horw + gap, yPos - legfon);
                p.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Draws a circle of specified radius at specified control point.
        /// </summary>
        /// <param name="p">The location.</param>
        /// <param name="radius">The radius of the circle.</param>
        /// <param name="e">The canvas.</param>
        private void paintPoint(Point p, int radius, Color col, PaintEventArgs e)
        {
            if (p != Point.Empty)
            {
                using (Pen pointPen = new Pen(col))
                    e.Graphics.DrawEllipse(pointPen, (int)p.X - radius, (int)p.Y - radius, radius * 2, radius * 2);
            }
        }

        /// <summary>
        /// Draws the graphs basic details such as axis and labels.
        /// </summary>
        /// <param name="e">The canvas.</param>
        /// <returns></returns>
        private int paintPlotArea(PaintEventArgs e)
        {
            int plotState = 0;
            try
            {
                if (maxActualPoint != PointD.Empty &&
                    minActualPoint != PointD.Empty)
                {
                    Size bounds = this.ClientSize;
                    int height = bounds.Height;

                    Pen axisPen = new Pen(axisCol, 2);
                    Pen gridPen = new Pen(gridCol, 1);
                    Pen axisLabelPen = new Pen(axisCol, 1);//For the little axis divisions

                    decimal xActDifference = Difference(maxActualPoint.X, minActualPoint.X);
                    decimal yActDifference = Difference(maxActualPoint.Y, minActualPoint.Y);
                    decimal xInterval, yInterval;

                    // ScalePoints sets how many intervals span each axis. With 0, no grid or
                    // labels are drawn, and an interval of 1 is used only to pass the zero check
                    // below.
                    if (noPoints > 0)
                    {
                        xInterval = RoundInterval(xActDifference / noPoints);
                        yInterval = RoundInterval(yActDifference / noPoints);
                    }
                    else
                    {
                        xInterval = 1;
                        yInterval = 1;
                    }
                    
                    // A zero interval would make the grid loops run forever. It happens when the
                    // span is 0, or when RoundInterval rounds a small leading digit down, such as
                    // 4 to 0. The return value 1 makes Paint show the cannot-display message.
                    if (xInterval == 0 || yInterval == 0)
                    {
                        return 1;
                    }
                    decimal curYPos, curXPos;
                    // iMaxY starts at -yInterval, so when steps is 0 the downward loop begins one
                    // interval below zero.
                    decimal iMinY = 0, iMaxY = -yInterval;
                    decimal iMinX = 0, iMaxX = -xInterval;

                    if (noPoints > 0)
                    {
                        // The start is truncated to a whole multiple of the interval, so grid
                        // lines land on round values. Example: min 13 with interval 5 starts at
                        // 10. Lines outside the plot area are filtered out below.
                        int steps = (int)(minActualPoint.Y / yInterval);
                        if (steps != 0)
                        {
                            iMinY = steps * yInterval;
                        }
                        // Two passes are made, upward from the rounded minimum and downward from
                        // the rounded maximum. Lines met in both are drawn twice in the same
                        // place.
                        for (curYPos = iMinY; curYPos <= maxActualPoint.Y; curYPos += yInterval)
                        {
                            Point ctrlP = ControlPointDromActual(new PointD(0, curYPos));//YES i know 0
                            if (ctrlP.Y >= (int)maxControlPoint.Y && ctrlP.Y <= (int)minControlPoint.Y)//Check if inside plot area.
                            {
                                SizeF labelWide = e.Graphics.MeasureString(curYPos.ToString(), scaleFont);
                                e.Graphics.DrawLine(gridPen, new Point(minControlPoint.X, ctrlP.Y), new Point(maxControlPoint.X, ctrlP.Y));
                                e.Graphics.DrawString(curYPos.ToString(), scaleFont, scaleTextBrush, new PointF(minControlPoint.X - labelWide.Width, ctrlP.Y - ((float)Font.Height / 1.5f)));
                            }
                        }
                        // Example: max 47 with interval 5 gives 9 steps and starts the downward
                        // pass at 45.
                        steps = (int)(maxActualPoint.Y / yInterval);
                        if (steps != 0)
                        {
                            iMaxY = steps * yInterval;
                        }
                        for (curYPos = iMaxY; curYPos >= minActualPoint.Y; curYPos -= yInterval)
                        {
                            Point ctrlP = ControlPointDromActual(new PointD(0, curYPos));//YES i know 0
                            if (ctrlP.Y >= (int)maxControlPoint.Y && ctrlP.Y <= (int)minControlPoint.Y)//Check if inside plot area.
                            {
                                SizeF labelWide = e.Graphics.MeasureString(curYPos.ToString(), scaleFont);
                                e.Graphics.DrawLine(gridPen, new Point(minControlPoint.X, ctrlP.Y), new Point(maxControlPoint.X, ctrlP.Y));
                                e.Graphics.DrawString(curYPos.ToString(), scaleFont, scaleTextBrush, new PointF(minControlPoint.X - labelWide.Width, ctrlP.Y - ((float)Font.Height / 1.5f)));
                            }
                        }

                        steps = (int)(minActualPoint.X / xInterval);
                        if (steps != 0)
                        {
                            iMinX = steps * xInterval;
                        }
                        for (curXPos = iMinX; curXPos <= maxActualPoint.X; curXPos += xInterval)
                        {
                            Point ctrlP = ControlPointDromActual(new PointD(curXPos, 0));//YES i know 0
                            if (ctrlP.X <= (int)maxControlPoint.X && ctrlP.X >= (int)minControlPoint.X)//Check if inside plot area.
                            {
                                SizeF labelWide = e.Graphics.MeasureString(curXPos.ToString(), scaleFont);
                                e.Graphics.DrawLine(gridPen, new Point(ctrlP.X, minControlPoint.Y), new Point(ctrlP.X, maxControlPoint.Y));
                                e.Graphics.DrawString(curXPos.ToString(), scaleFont, scaleTextBrush, new PointF(ctrlP.X - labelWide.Width * 0.5f, minControlPoint.Y));
                            }
                        }
                        steps = (int)(maxActualPoint.X / xInterval);
                        if (steps != 0)
                        {
                            iMaxX = steps * xInterval;
                        }
                        for (curXPos = iMaxX; curXPos >= minActualPoint.X; curXPos -= xInterval)
                        {
                            Point ctrlP = ControlPointDromActual(new PointD(curXPos, 0));//YES i know 0
                            if (ctrlP.X <= (int)maxControlPoint.X && ctrlP.X >= (int)minControlPoint.X)//Check if inside plot area.
                            {
                                SizeF labelWide = e.Graphics.MeasureString(curXPos.ToString(), scaleFont);
                                e.Graphics.DrawLine(gridPen, new Point(ctrlP.X, minControlPoint.Y), new Point(ctrlP.X, maxControlPoint.Y));
                                e.Graphics.DrawString(curXPos.ToString(), scaleFont, scaleTextBrush, new PointF(ctrlP.X - labelWide.Width * 0.5f, minControlPoint.Y));
                            }
                        }
                    }

                    //Draw 0, 0 axis marker.
                    Point zPak = ControlPointDromActual(new PointD(0, 0));
                    if (zPak.Y >= maxControlPoint.Y && zPak.Y <= minControlPoint.Y)
                    {
                        e.Graphics.DrawLine(axisPen, new Point(minControlPoint.X, zPak.Y), new Point(maxControlPoint.X, zPak.Y));
                    }
                    if (zPak.X <= maxControlPoint.X && zPak.X >= minControlPoint.X)
                    {
                        e.Graphics.DrawLine(axisPen, new Point(zPak.X, minControlPoint.Y), new Point(zPak.X, maxControlPoint.Y));
                    }
                    e.Graphics.DrawRectangle(axisLabelPen, createRectangle(minControlPoint, maxControlPoint));
                    
                    //Labels
                    SizeF xLabel = e.Graphics.MeasureString(xAxisLbl, axisFont);
                    PointF xLabelP = new PointF((bounds.Width * 0.5f) - (xLabel.Width * 0.5f), bounds.Height - xLabel.Height);
                    e.Graphics.DrawString(xAxisLbl, axisFont, axisTextBrush, xLabelP);

                    xLabelP.Y = ((float)this.Margin.Top) * 0.5f - (TitleFont.Height * 0.5f);
                    e.Graphics.DrawString(chartTitle, TitleFont, titleTextBrush, xLabelP);

                    int rotation = 90;
                    // After a 90 degree rotation, X runs down the control and Y runs leftward. The
                    // label is placed along the height, and a negative Y puts it inside the left
                    // edge.
                    xLabelP.X = ((float)height * 0.5f) - e.Graphics.MeasureString(yAxisLbl, axisFont).Width;
                    xLabelP.Y = -(((float)this.axisFont.Height * 1.5f));
                    e.Graphics.RotateTransform(rotation);
                    e.Graphics.DrawString(yAxisLbl, axisFont, axisTextBrush, xLabelP);
                    // Rotation is undone before anything else is drawn, or the legend and plots
                    // would be rotated too.
                    e.Graphics.RotateTransform(-rotation);
                    
                    axisPen.Dispose();
                    gridPen.Dispose();
                    axisLabelPen.Dispose();

                    // Return codes: 0 means an exception, 1 a zero interval, 2 drawn, and 3 no
                    // data. Paint acts on these values.
                    plotState = 2;
                }
                else
                {
                    plotState = 3;
                    string nodatastring = "No Data.";
                    Font drawFont = new Font(FontFamily.GenericSansSerif, 15f);
                    e.Graphics.DrawString(nodatastring, drawFont, titleTextBrush, (drawFont.Height * 0.5f), drawFont.Height * 0.5f);
                    drawFont.Dispose();
                }
            }
            catch (Exception )
            {
                plotState = 0;
            }
            return plotState;
        }

        /// <summary>
        /// Computes the difference between two number irrespective of the order.
        /// </summary>
        /// <param name="i1"></param>
        /// <param name="i2"></param>
        /// <returns>The difference between the two numbers</returns>
        private int Difference(int i1, int i2)
        {
            if (i1 > i2)
                return i1 - i2;
            return i2 - i1;
        }
        /// <summary>
        /// Computes the difference between two number irrespective of the order. (i1 - i2) or (i2 - i1)
        /// </summary>
        /// <param name="i1"></param>
        /// <param name="i2"></param>
        /// <returns>The difference between the two numbers</returns>
        private decimal Difference(decimal? i1, decimal? i2)
        {
            if (i1 == null || i2 == null)
                return 0;
            if (i1 > i2 && i1 != null && i2 != null)
                return (decimal)((i1 - i2));
            return (decimal)((i2 - i1));
        }
        #endregion

        #region Click and Window events

        /// <summary>
        /// Paint method of the control.
        /// </summary>
        private void OBTEDORChart_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor);
            e.Graphics.SmoothingMode = plotSmoothingMode;

            // With the legend hidden, its width is set to 0 during the plot area draw, then
            // restored so LegendWidth keeps its value.
            int x = legRect.Width;
            if (showLegend == false)
                legRect.Width = 0;

            // The brushes of the previous paint are released before new ones replace them.
            if (axisTextBrush != null)
            {
                axisTextBrush.Dispose();
                legendTextBrush.Dispose();
                scaleTextBrush.Dispose();
                titleTextBrush.Dispose();
            }
            axisTextBrush = new SolidBrush(axisFontColor);
            legendTextBrush = new SolidBrush(legendFontColor);
            scaleTextBrush = new SolidBrush(scaleFontColor);
            titleTextBrush = new SolidBrush(titleFontColor);

            // The grid and labels are drawn before the legend and the plots, which come later and
            // end up on top.
            int plotPainted = paintPlotArea(e);
            if (plotPainted == 2)
            {
                if (showLegend)
                {
                    legRect.Width = x;
                    paintWholeLegend(e.Graphics);
                }

                if (mouseDown && mouseDownCurrent != Point.Empty)//Paint zoom box.
                {
                    zoomBoxBrush = new SolidBrush(Color.FromArgb(128, zoomCol));
                    e.Graphics.FillRectangle(zoomBoxBrush, createRectangle(mouseDownStart, mouseDownCurrent));
                    zoomBoxBrush.Dispose();
                }
                // The clip is set after the legend and zoom box, so only the lines and tip marker
                // are confined to the plot area.
                using (Region clip = new Region(createRectangle(minControlPoint, maxControlPoint)))
                    e.Graphics.Clip = clip;

                // With no tipped point, no plot is highlighted and all lines draw at full opacity.
                if (tipPoint == Point.Empty)
                    highlightPlotIndex = -1;

                paintSpline(e);

                if (tipPoint != Point.Empty)
                {
                    paintPoint(tipPoint, 3, Color.Black, e);
                }
            }
            else if (plotPainted == 0 || plotPainted == 1)
            {
                string nodatastring = "Chart Cannot be Displayed.";
                Font drawFont = new Font(FontFamily.GenericSansSerif, 15f);
                e.Graphics.DrawString(nodatastring, drawFont, titleTextBrush, (drawFont.Height * 0.75f), drawFont.Height * 0.5f);
                drawFont.Dispose();
            }
        }

        private void CalcSizeAndPosition()
        {
            // The bounds must exist before the legend is placed and before the points are mapped
            // to them.
            CalcChartBounds();
            CalcLegendPosition();

            CalcAdjustedPoints();
        }

        /// <summary>
        /// Resize the chart to cover the whole control.
        /// </summary>
        private void OBTEDORChart_Resize(object sender, EventArgs e)
        {
            CalcSizeAndPosition();
            Invalidate();
        }

        /// <summary>
        /// Calculate the position of the legend.
        /// </summary>
        private void CalcLegendPosition()
        {
            if (legRect.Height < 1)
                legRect.Height = 1;
            legRect.Y = Margin.Top;
            // The legend sits at the right, with half the right margin left as a gap to the edge.
            legRect.X = this.Width - legRect.Width - ((int)(this.Margin.Right * 0.5));
        }

        /// <summary>
        /// Tip timer tick, essentially repaints the chart and removes the point
        /// </summary>
        private void timerTip_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer is switched off, and hover turns it on again after it shows a
            // tip.
            timerTip.Enabled = false;
            Point tp = this.PointToClient(MousePosition);
            // The tip marker is kept only while the mouse stays within 5 pixels of it.
            if (Within(tp, tipPoint, 5) == false)
            {
                tipPoint = Point.Empty;
                Invalidate();
            }
            MoveCursorOffFocus();
        }

        private void OBTEDORChart_MouseDown(object sender, MouseEventArgs e)
        {
            Rectangle plotBox = createRectangle(minControlPoint, maxControlPoint);
            if (e.Button == MouseButtons.Left && plotBox.Contains(e.Location) && Plots.Count > 0)
            {
                saveCursor = Cursor;
                this.Cursor = magCursor;
                mouseDown = true;
                mouseDownStart = e.Location;
            }
        }

        /// <summary>
        /// Creates the boundary rectangle for the zoom box.
        /// </summary>
        private void OBTEDORChart_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && mouseDown)
            {
                Rectangle plotBox = createRectangle(minControlPoint, maxControlPoint);
                mouseDownCurrent = e.Location;
                // The zoom box corner is clamped to the plot area, so the zoom never reaches past
                // the visible range.
                if (mouseDownCurrent.X > plotBox.Right) mouseDownCurrent.X = plotBox.Right;
                if (mouseDownCurrent.X < plotBox.Left) mouseDownCurrent.X = plotBox.Left;
                if (mouseDownCurrent.Y < plotBox.Top) mouseDownCurrent.Y = plotBox.Top;
                if (mouseDownCurrent.Y > plotBox.Bottom) mouseDownCurrent.Y = plotBox.Bottom;

                Invalidate();
            }
        }

        /// <summary>
        /// Zoom is performed here.
        /// </summary>
        private void OBTEDORChart_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && mouseDown)
            {
                this.Cursor = saveCursor;
                Rectangle zoomBox = createRectangle(mouseDownStart, mouseDownCurrent);
                // Drags of 10 pixels or less on either side are treated as clicks, and no zoom is
                // applied.
                if (zoomBox.Width > 10 && zoomBox.Height > 10 && mouseDownCurrent != Point.Empty)//Minimum zoom distance.
                {
                    // The top right of the box becomes the new maximum and the bottom left the new
                    // minimum, since screen Y is inverted.
                    PointD maxPoint = ActualPointDromControl(new Point(zoomBox.Right, zoomBox.Top));
                    PointD minPoint = ActualPointDromControl(new Point(zoomBox.Left, zoomBox.Bottom));

                    tipPoint = Point.Empty;//Tip offset might not work if plot is zoomed and moved.
                    maxActualPoint = maxPoint;
                    minActualPoint = minPoint;
                    CalcAdjustedPoints();
                    cmdEndZoom.Visible = true;
                    cmdEndZoom.Refresh();
                }
                mouseDownCurrent = Point.Empty;
                Invalidate();
                MoveCursorOffFocus();
            }
            // Reset outside the left-button check, so any button release ends a pending drag.
            mouseDown = false;
        }

        /// <summary>
        /// Cancels any zoom selection when the mouse leaves the control.
        /// </summary>
        private void OBTEDORChart_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the control drops the drag, so a release outside it does not zoom.
            mouseDown = false;
            mouseDownStart = Point.Empty;
        }

        private void OBTEDORChart_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (legRect.Contains(e.Location))
                {
                    int index = LegendPlotIndex(e.Location);
                    if (index != -1 && Plots.Count > index)
                    {
                        Plots[index].Highlight = !Plots[index].Highlight;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Sets up the tips for the legend and point if mouse hovers.
        /// </summary>
        private void OBTEDORChart_MouseHover(object sender, EventArgs e)
        {
            // While the timer runs, no new tip is shown. This limits hover tips to one per timer
            // interval.
            if (!timerTip.Enabled)
            {
                Point mPos = this.PointToClient(MousePosition);
                Rectangle plotBox = createRectangle(minControlPoint, maxControlPoint);

                if (legRect.Contains(mPos))
                {
                    int index = LegendPlotIndex(mPos);
                    if (index != -1 && Plots.Count > index)
                    {
                        mPos.Offset(2, 2);
                        tip.Show(Plots[index].LegendTip, this, mPos, 2000);
                    }
                }
                else if (plotBox.Contains(mPos))
                {
                    PointD pLoc = ActualPointDromControl(mPos);
                    if (pLoc != PointD.Empty)
                    {
                        //get closest point
                        Point pPos;
                        PointD bestPD;
                        string tipText;
                        GetClosePoint(mPos, out bestPD, out pPos, out tipText);
                        if (bestPD != PointD.Empty && plotBox.Contains(pPos))
                        {
                            //Perform formatting for precision
                            tipText = tipText.Replace(xValueTipMarker, ((decimal)bestPD.X).ToString("0.0#"));
                            tipText = tipText.Replace(yValueTipMarker, ((decimal)bestPD.Y).ToString("0.0#"));
                            tipPoint = pPos;
                            Invalidate();
                            pPos = new Point(pPos.X + 2, pPos.Y + 2);
                            tip.Show(tipText, this, pPos, 2000);
                        }
                    }
                }
                timerTip.Enabled = true;
            }
        }
        /// <summary>
        /// End zoom button click.
        /// </summary>
        private void cmdEndZoom_Click(object sender, EventArgs e)
        {
            // Ending a zoom rebuilds the bounds from the data, including the user-set limits.
            ReCalcBorderPoints();
            cmdEndZoom.Visible = false;
            CalcAdjustedPoints();
            Invalidate();
        }
        #endregion

        #region Point evaluation methods

        /// <summary>
        /// Evaluates if p1 is within range of p2 in euclidean space.
        /// </summary>
        /// <returns>True is p1 is within range of p2.</returns>
        private bool Within(Point p1, Point p2, int range)
        {
            // This is a square test with strict bounds, not a circular distance. A point exactly
            // range away counts as outside.
            if (p1.X < p2.X + range && p1.X > p2.X - range &&
                p1.Y < p2.Y + range && p1.Y > p2.Y - range)
                return true;

            return false;
        }

        /// <summary>
        /// Evaluates the various geometrical points to see which one is closest.
        /// </summary>
        /// <param name="pRef">The reference point.</param>
        /// <param name="pCur">The current closest point.</param>
        /// <param name="pNew">The new candidate point.</param>
        /// <returns>True if candidate point is closest otherwise false.</returns>
        private bool CloserPoint(Point pRef, Point pCur, Point pNew)
        {
            int sqDistCur = (pCur.X - pRef.X) * (pCur.X - pRef.X) + (pCur.Y - pRef.Y) * (pCur.Y - pRef.Y);
            int sqDistNew = (pNew.X - pRef.X) * (pNew.X - pRef.X) + (pNew.Y - pRef.Y) * (pNew.Y - pRef.Y);
            // A candidate must be closer than the current best and within a squared distance under
            // 20, about 4.5 pixels.
            if (sqDistNew < sqDistCur && sqDistNew < 20)
                return true;
            return false;
        }

        /// <summary>
        /// Gets the closest point to the reference point.
        /// </summary>
        /// <param name="refPoint">The reference point.</param>
        /// <param name="outPointD">The actual physical point closes to the reference point.</param>
        /// <param name="outPoint">The closes control point.</param>
        /// <param name="pointTip">The tip associated with the control point.</param>
        private void GetClosePoint(Point refPoint, out PointD outPointD, out Point outPoint, out string pointTip)
        {
            outPoint = Point.Empty;
            outPointD = PointD.Empty;
            pointTip = string.Empty;
            if (Plots.Count > 0)
            {
                // The search starts 5 pixels away, just outside the reach that CloserPoint
                // allows, so any point within reach can be chosen. Plots without PlotPoints are
                // skipped.
                outPoint = new Point(refPoint.X + 5, refPoint.Y);

                int plotIndex = 0;

                foreach (PlotD plot in Plots)
                {
                    for (int i = 0; plot.PlotPoints != null && i < plot.PlotPoints.Length; i++)
                    {
                        if (CloserPoint(refPoint, outPoint, plot.PlotPoints[i]))
                        {
                            outPointD = plot.ActualPoints[i];
                            outPoint = plot.PlotPoints[i];
                            pointTip = plot.PointTip;
                            highlightPlotIndex = plotIndex;
                        }
                    }
                    plotIndex++;
                }
            }
        }
        #endregion

        /// <summary>
        /// Moves the cursor off focus from the control which causes the show tip to stop.
        /// </summary>
        private void MoveCursorOffFocus()
        {
            Point cPos = Cursor.Position;
            // Moving the cursor away and straight back makes Windows Forms fire MouseHover again
            // for the next tip.
            Cursor.Position = PointToScreen(new Point(Right + 1000, Bottom + 1000));
            Cursor.Position = cPos;
        }
    }
}
