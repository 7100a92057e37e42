/*
 * Plays the simulator results as a race, with one DragStrip lane per result stacked down the form
 * and all lanes advanced together by a timer. The constructor builds the lanes, lays them out and
 * sets the time step. Load starts the timer. Each tick adds one step to the shared race time and
 * pushes it to every lane until the slowest car has run just past the quarter mile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio
{
    public partial class FrmDragRace : Form
    {
        private string frmTitle = "Drag Race";
        private List<ResultSet> results;
        /// <summary>
        /// Number of timer ticks the whole race is divided into.
        /// </summary>
        private int iResolution = 1500;
        private double timeMax;
        private double timeCur;
        private double dTimeStep;

        public FrmDragRace(List<ResultSet> rsList)
        {
            // The resize handler reads the results, and the designer code can already raise a
            // resize when it scales the form to the system font.
            results = rsList;
            InitializeComponent();
            
            InitialiseStrips(results);
            FrmDragRace_Resize(null,null);
            InitialiseTime();
        }

        void InitialiseStrips(List<ResultSet> rsList)
        {
            // Every lane uses a quarter mile in metres as its full length, matching the last split
            // mark.
            double stripLen = SI.milesToMetres(0.25);

            for (int i = 0; i < rsList.Count; i++)
            {
                DragStrip ds = new DragStrip();

                ds.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                ds.BackColor = System.Drawing.SystemColors.Control;
                // This name also selects the image the lane loads, such as cars/Car0.png for the
                // first result.
                ds.Name = "Car"+i;
                ds.AddDistanceMark("60 ft", SI.feetToMetres(60));
                ds.AddDistanceMark("330 ft", SI.feetToMetres(330));
                ds.AddDistanceMark("1/8 mile", SI.milesToMetres(1.0 / 8.0));
                ds.AddDistanceMark("1000 ft", SI.feetToMetres(1000));
                ds.AddDistanceMark("1/4 mile", SI.milesToMetres(1.0 / 4.0));
                

                ds.InitialiseData(rsList[i].Time.Data, rsList[i].Distance.Data,rsList[i].Velocity.Data, stripLen, rsList[i].VehicleName);
                this.Controls.Add(ds);

            }
            this.Refresh();
        }
        /// <summary>
        /// Largest time of any sample up to toDistance across all results. Each result's scan stops
        /// at its first sample beyond toDistance, which relies on distances rising with the index
        /// and on the distance array being at least as long as the time array.
        /// </summary>
        double MaxTime(List<ResultSet> rsList,double toDistance)
        {
            double dMax = rsList[0].Time.Data[0];
            foreach (ResultSet rs in rsList)
            {
                for (int i = 0; i < rs.Time.Data.Length; i++)
                {
                    if (rs.Distance.Data[i] > toDistance)
                        break;
                    if (rs.Time.Data[i] > dMax)
                        dMax = rs.Time.Data[i];
                }
            }
            return dMax;
        }

        void InitialiseTime()
        {
            // 0.27 mile runs slightly past the quarter mile finish, so every car is seen crossing
            // it. Example: a timeMax of 12 s gives a step of 0.008 s and an 8 ms interval, so
            // simulated time roughly follows the clock.
            timeMax = MaxTime(results, SI.milesToMetres(0.27));
            dTimeStep = timeMax / iResolution;
            timer1.Interval = (int)(dTimeStep * 1000);
        }

        private void FrmDragRace_Load(object sender, EventArgs e)
        {
            this.Text = frmTitle + " - 0 secs";
            this.timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            timeCur += dTimeStep;
            if (timeCur > timeMax)
            {
                timer1.Enabled = false;
                this.Text = frmTitle + " - Race Complete.";
                return;
            }
            this.Text = frmTitle + " - " + timeCur.ToString("0.00") + " secs";

            // The cast throws for any control that is not a DragStrip, and the empty catch skips
            // that control.
            foreach (Control c in this.Controls)
            {
                try
                {
                    DragStrip ds = (DragStrip)c;
                    if (ds != null)
                        ds.UpdateRace(timeCur);
                }
                catch { }
            }
        }

        private void FrmDragRace_Resize(object sender, EventArgs e)
        {
            // Each lane gets an equal share of the client height, in Controls order, and the full
            // form width.
            int iHgt = this.ClientSize.Height / results.Count;
            int j = 0;
            foreach (Control c in this.Controls)
            {
                try
                {
                    DragStrip ds = (DragStrip)c;
                    ds.Location = new System.Drawing.Point(0, j * iHgt);
                    ds.Size = new System.Drawing.Size(this.Width, iHgt);
                    ds.Refresh();
                    j++;
                }
                catch { }
            }
        }
    }
}
