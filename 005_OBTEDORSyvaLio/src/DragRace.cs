using System.Collections.Generic;
using OBTEDOR.SyvaLio;
using System.Windows.Forms;
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio
{
    /// <summary>
    /// Plug-in entry that reports itself as an analyser of one or more vehicles and opens the race window over the
    /// simulator results.
    /// </summary>
    public class DragRace : BaseAnalyser
    {
        public DragRace()
            : base() 
        {
            
        }

        public DragRace(List<ResultSet> results)
            : base(results)
        {

        }

        public override AnalyserType IsAnalyser
        {
            get
            {
            return AnalyserType.OneOrMoreVehicle;
            }

        }

        protected override void RunAnalyser()
        {
            // The form is shown without an owner, so several races can be open at once.
            FrmDragRace vr = new FrmDragRace(rsSimResults);
            vr.Text = "Drag Race";
            vr.Show();
        }

        protected override void SetupAnalyser()
        {
            sAnalyserDescription = "Visual Drag Race Plugin.";
            sAnalyserName = "Drag Race";

        }
    }
}
