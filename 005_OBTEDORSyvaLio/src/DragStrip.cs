/*
 * Draws one lane of an animated drag race: a UserControl that maps simulated distance along the
 * strip to pixels and places a car image where the vehicle is at the current race time.
 * InitialiseData supplies matching time, distance and speed arrays plus the strip length, and
 * AddDistanceMark registers split lines. Each UpdateRace call stores a time and repaints. Painting
 * interpolates distance from time, and once the car has passed a split it interpolates and caches
 * that split's time and speed. CalcControlSize sets the pixel extents from the control width on
 * load and on every resize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio
{
    /// <summary>
    /// Holds one split line. Time and Speed stay NaN until the car first reaches Distance, and
    /// PaintMarkers uses that NaN as its not-yet-computed flag.
    /// </summary>
    class SplitMarker
    {
        private String mKey;
        private double mDistance;
        private double mTime;
        private double mSpeed;

        public SplitMarker()
        {
            Key = String.Empty;
            Distance = double.NaN;
            Time = double.NaN;
            Speed = double.NaN;
        }
        public SplitMarker(String key,double distance)
        {
            Key = key;
            Distance = distance;
            Time = double.NaN;
            Speed = double.NaN;
        }

        public String Key
        {
            get { return mKey; }
            set { mKey = value; }
        }
        public double Distance
        {
            get { return mDistance; }
            set { mDistance = value; }
        }
        public double Time
        {
            get { return mTime; }
            set { mTime = value; }
        }
        public double Speed
        {
            get { return mSpeed; }
            set { mSpeed = value; }
        }
    }
    public partial class DragStrip : UserControl
    {
        /// <summary>
        /// Strip length in the same units as the distance array. InitialiseData replaces this
        /// default, and ActualDistanceToControl maps this full length onto the track width.
        /// </summary>
        private double mMaxActualDistance=400;

        private Font markerFont = SystemFonts.DefaultFont;
        /// <summary>
        /// Distance reached at mCurTime. PaintCar writes it and PaintMarkers reads it to decide
        /// which splits show results.
        /// </summary>
        private double mCurActualDistance = 0;
        private double mMaxTime = 0;
        private double mCurTime = 0;
        private double[] mTime = null;
        private double[] mDistance = null;
        private double[] mSpeed = null;

        /// <summary>
        /// Pixel x positions of the start and finish lines and the span between them, all
        /// recomputed by CalcControlSize.
        /// </summary>
        private int mControlStart = 0;
        private int mControlEnd = 0;
        private int mControlWidth = 0;

        private String mCarText;

        private int carHeight;
        private int carWidth;
        private Image carImg;

        private List<SplitMarker> mDistanceMarks;

        public DragStrip()
        {
            InitializeComponent();
            mDistanceMarks = new List<SplitMarker>();
        }

        /// <summary>
        /// The arrays are kept by reference and indexed in parallel, so each needs one entry per
        /// sample. Time and distance must rise with the index for the interpolation to find a
        /// bracketing pair.
        /// </summary>
        public void InitialiseData(double[] time, double[] distance,double[] speed, double stripLength, String carText)
        {
            mTime = time;
            mMaxTime = MaxValue(mTime);
            mDistance = distance;
            mMaxActualDistance = stripLength;
            mCarText = carText;
            mSpeed = speed;
        }

        /// <summary>
        /// Starts from the first element, so an empty array throws IndexOutOfRangeException instead
        /// of returning a value.
        /// </summary>
        public double MaxValue(double[] dataArr)
        {
            double dMax = dataArr[0];
            double dNum;
            foreach (Double d in dataArr)
            {
                dNum = (double)d;
                if (dNum > dMax)
                    dMax = dNum;
            }
            return dMax;
        }

        public void AddDistanceMark(String name, double distance)
        {
            mDistanceMarks.Add(new SplitMarker(name,distance));
        }

        /// <summary>
        /// Linear map from strip distance to pixel x. With a width of 710 the start is 55 and the
        /// span 580, so 200 m on a 402.336 m strip gives 55 + 580 × 0.497 ≈ 343.
        /// </summary>
        int ActualDistanceToControl(double distance)
        {
            return (int)(mControlStart + (mControlWidth) * (distance / mMaxActualDistance));
        }

        public void UpdateRace(double currentTime)
        {
            mCurTime = currentTime;
            this.Refresh();
        }

        /// <summary>
        /// Finds the first pair of neighbouring samples in valArr that bracket val and linearly
        /// interpolates the matching value in matchArr. Returns -1 when no pair brackets val, such
        /// as before the first sample or after the last.
        /// </summary>
        static double calcMatchArray(double val,double[] valArr, double[] matchArr)
        {
            bool bFound=false;
            double dRet=-1.0;
            int i=1;
            for(; i < valArr.Length;i++)
            {
                if ((val>=valArr[i-1]) && (val<=valArr[i]))
                {
                    bFound=true;
                    break;
                }
            }
            if (bFound)
            {
                double x1,v1,x2,v2;
                x1=valArr[i-1];
                v1=matchArr[i-1];
                x2=valArr[i];
                v2=matchArr[i];
                // Example: val 1.5 between times 1.0 and 2.0 with distances 10 and 30 gives 0.5 ×
                // 20 + 10 = 20.
                dRet = ((val - x1) / (x2-x1))*(v2-v1)+v1;
            }

            return dRet;
        }

        private void DragStrip_Load(object sender, EventArgs e)
        {
            // The image is chosen by control name, so the owner must set Name before the control
            // loads; the form sets Car0, Car1 and so on.
            carImg = GetCarImage(this.Name);
            // Recomputed after the image loads because the start line only moves right to leave
            // room for the car once carImg exists.
            CalcControlSize();
        }

        private Image GetCarImage(string pngFileName)
        {
            // A PNG named after the control, in a cars folder beside the executable, takes
            // precedence over the car picture embedded in the assembly.
            string imgFile = Application.StartupPath + Path.DirectorySeparatorChar + "cars"+Path.DirectorySeparatorChar + pngFileName + ".png";
            Image img = null;
            if (File.Exists(imgFile))
            {
                img = Image.FromFile(imgFile);
            }
            else
            {
                Assembly _assembly = Assembly.GetExecutingAssembly();
                Stream s = _assembly.GetManifestResourceStream("OBTEDOR.SyvaLio.BaseCar.png");
                img = Image.FromStream(s);
            }
            return img;
        }

        private void PaintMarkers(Graphics g)
        {
            if (mDistanceMarks != null)
            { 
                foreach (SplitMarker distMark in mDistanceMarks)
                {
                    int x = ActualDistanceToControl(distMark.Distance);
                    Size sz = TextRenderer.MeasureText(distMark.Key, markerFont);
                    g.DrawString(distMark.Key, markerFont, SystemBrushes.ControlText,
                                   x - sz.Width / 2, 0);
                    using (Pen markerPen = new Pen(Color.Black, 2))
                        g.DrawLine(markerPen, new Point(x, sz.Height), new Point(x, this.Height - sz.Height));

                    // Markers are painted before PaintCar updates mCurActualDistance, so this test
                    // uses the distance from the previous paint.
                    if (mCurActualDistance >= distMark.Distance)
                    {
                        // CompareTo, unlike ==, treats NaN as equal to NaN, so this is true only
                        // while the split is uncomputed. Afterwards the stored values are reused
                        // on every repaint.
                        if (distMark.Time.CompareTo(double.NaN) == 0)
                        {
                            distMark.Time = calcMatchArray(distMark.Distance, mDistance, mTime);
                            distMark.Speed = calcMatchArray(distMark.Distance, mDistance, mSpeed);
                        }

                        // Speed values are metres per second and are shown in miles per hour under
                        // the marker line.
                        string sMarkerValue = distMark.Time.ToString("0.00")+"s @ "+SI.metresSecondToMilesHour(distMark.Speed).ToString("0.00")+"mph";
                        sz = TextRenderer.MeasureText(sMarkerValue, markerFont);
                        Point pt = new Point(x - sz.Width / 2, this.Height - sz.Height);
                        g.DrawString(sMarkerValue, markerFont, SystemBrushes.ControlText, pt);
                    }
                }
            }
        }
        private void PaintCar(Graphics g)
        {
            if ((mTime != null) && (mDistance != null))
            {
                // -1 comes back when the current time lies outside the time array.
                mCurActualDistance = calcMatchArray(mCurTime, mTime, mDistance);

                // Clamped so the car stops on the finish line instead of running past the drawn
                // strip.
                if (mCurActualDistance >= mMaxActualDistance)
                    mCurActualDistance = mMaxActualDistance;

                int x = ActualDistanceToControl(mCurActualDistance);

                // The image ends at x, so the front of the car sits on the distance point, centred
                // vertically in the lane.
                g.DrawImage(carImg, x - carWidth, (this.Height / 2) - (carHeight / 2), carWidth, carHeight);
            }
        }
        private void PaintName(Graphics g)
        {
            // The name is drawn 2 points larger and bold on a translucent white box a quarter of
            // the way down. The line along the bottom edge separates stacked lanes.
            Font f = new Font(markerFont.FontFamily, markerFont.Size + 2.0f, FontStyle.Bold);
            Size sz = TextRenderer.MeasureText(mCarText, f);
            Point pt=new Point(this.Width/2-sz.Width/2,this.Height/4);
            SolidBrush br = new SolidBrush(Color.FromArgb(200, Color.White));
            using (Pen linePen = new Pen(Color.Black))
                g.DrawLine(linePen, new Point(0, this.Height - 1), new Point(this.Width, this.Height - 1));
            g.FillRectangle(br, new Rectangle(pt, sz));
            g.DrawString(mCarText, f, SystemBrushes.ControlText, pt);
            br.Dispose();
            f.Dispose();
        }
        
        /// <summary>
        /// Draws a solid white start line and a two-column chequered finish line, each spanning the
        /// height between the marker text rows.
        /// </summary>
        private void PaintLimits(Graphics g)
        {
            int iSpace = 1;
            int iWidth = 5;
            Size sz = TextRenderer.MeasureText(" ", markerFont);
            int iHgt = sz.Height;
            Pen pnBlack,pnWhite;
            pnWhite = new Pen(Color.White, iWidth);
            pnWhite.DashStyle = DashStyle.Custom;
            pnWhite.DashPattern = new float[] { iSpace, iSpace };
            pnBlack = new Pen(Color.Black, iWidth);
            pnBlack.DashStyle = DashStyle.Custom;
            pnBlack.DashPattern = new float[] { iSpace, iSpace };
            // Offsetting the white pen by one dash lets its dashes fill the black pen's gaps,
            // giving alternating black and white squares in the first column.
            pnWhite.DashOffset = iSpace;
            // Add start and end lines for the drag strip
            using (Pen startPen = new Pen(Color.White, iWidth))
                g.DrawLine(startPen, new Point(mControlStart, iHgt), new Point(mControlStart, this.Height - iHgt));
            g.DrawLine(pnBlack, new Point(mControlEnd, iHgt), new Point(mControlEnd, this.Height - iHgt));
            g.DrawLine(pnWhite, new Point(mControlEnd, iHgt), new Point(mControlEnd, this.Height - iHgt));
            // Now draw the bit at the end
            pnBlack.DashOffset = iSpace;
            // Swapping the offsets for the column one pen width to the left places white beside
            // black, which completes the chequer.
            pnWhite.DashOffset = 0;
            g.DrawLine(pnBlack, new Point(mControlEnd - iWidth, iHgt), new Point(mControlEnd - iWidth, this.Height - iHgt));
            g.DrawLine(pnWhite, new Point(mControlEnd - iWidth, iHgt), new Point(mControlEnd - iWidth, this.Height - iHgt));
            pnBlack.Dispose();
            pnWhite.Dispose();
        }

        /// <summary>
        /// Later calls draw over earlier ones, so the car sits on top of the lines. PaintCar also
        /// refreshes mCurActualDistance for the next paint's markers.
        /// </summary>
        private void DragStrip_Paint(object sender, PaintEventArgs e)
        {
            PaintMarkers(e.Graphics);
            PaintLimits(e.Graphics);
            PaintName(e.Graphics);
            PaintCar(e.Graphics);

        }

        /// <summary>
        /// Car size scales with the width (width / 20 by width / 40). The finish line leaves the
        /// car width plus 40 pixels on the right. The start line moves to car width plus 20 only
        /// once an image is loaded and otherwise stays at 0.
        /// </summary>
        private void CalcControlSize()
        {
            carHeight = this.Width / 40;
            carWidth = this.Width / 20;
            mControlEnd = this.Width - carWidth-40;
            if (carImg != null)
                mControlStart = carWidth + 20;
            mControlWidth = mControlEnd - mControlStart;
        }

        /// <summary>
        /// Keeps the pixel mapping in step with the width the form assigns to the lane on each of
        /// its own resizes.
        /// </summary>
        private void DragStrip_Resize(object sender, EventArgs e)
        {
            CalcControlSize();
        }

    }
}
