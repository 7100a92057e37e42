using System.Collections.Generic;
using System.Windows.Forms;
using OBTEDOR.SyvaLio.Simulator;
using OBTEDOR.SyvaLio;

using OBTEDOR.Chart;

namespace OBTEDOR.SyvaLio {
  /// <summary>
  /// This class defines the Advanced Plots plugin.
  /// </summary>
  public class AdvancedPlots : BaseAnalyser {

    /// <summary>
    /// Default constructor.
    /// </summary>
    public AdvancedPlots() : base() { }

    /// <summary>
    /// Constructor that accepts a list of ResultSet's.
    /// </summary>
    /// <param name="results">List of ResultSet's.</param>
    public AdvancedPlots(List<ResultSet> results) : base(results) { }

    /// <summary>
    /// Implements the feature parameter.
    /// </summary>
    public override AnalyserType IsAnalyser {
      get { return AnalyserType.OneOrMoreVehicle; }
    }

    /// <summary>
    /// Runs the advanced plots.
    /// </summary>
    protected override void RunAnalyser() {
      // With no results the form is never created, so the window code can assume at least one
      // ResultSet and index results[0] freely.
      if ((rsSimResults != null) && (rsSimResults.Count > 0)) {
        frmAdvancedPlots frm = new frmAdvancedPlots(rsSimResults);
        // A single vehicle puts its name in the title; comparisons get a generic title and rely on
        // the legend instead.
        if (rsSimResults.Count == 1) {
          frm.Text = "Advanced Plots - " + rsSimResults[0].VehicleName;
        } else {
          frm.Text = "Advanced Plots.";
        }
        // Show is modeless, so RunAnalyser returns while the window stays open; the form keeps the
        // same list object it was given.
        frm.Show();
      }
    }

    /// <summary>
    /// Sets up the analyser with a name and description.
    /// </summary>
    protected override void SetupAnalyser() {
      sAnalyserDescription = "Advanced Plots Plugin.";
      sAnalyserName = "Advanced Plots";
    }

  }

}
