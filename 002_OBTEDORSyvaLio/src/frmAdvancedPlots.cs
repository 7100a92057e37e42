using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OBTEDOR.Chart;
using OBTEDOR.SyvaLio.Simulator;
using OBTEDOR.SyvaLio.Properties;


namespace OBTEDOR.SyvaLio {
  /// <summary>
  /// Provides the advanced plot page. Allows the user to switch between some detailed plots.
  /// </summary>
  public partial class frmAdvancedPlots : Form {

    #region Switch Statement Constants
    private const int ACCELERATION = 0;
    private const int RPM_DISTANCE = 1;
    private const int RPM_TIME = 2;
    private const int DRIVE_SHAFT_TORQUE = 3;
    private const int VELOCITY_DISTANCE = 4;
    private const int GEAR_PROFILE = 5;
    #endregion

    #region Private Variables
    private int GRAPH = 0;
    private bool legendVisible = false;
    private List<ResultSet> results;
    #endregion

    #region Constructor
    public frmAdvancedPlots(List<ResultSet> rs) {
      InitializeComponent();
      results = rs;

      // If there is more than 1 vehicle on the plot, show the legend.
      if (results.Count > 1) {
        legendVisible = true;
      } else {
        legendVisible = false;
      }

      cmdAcceleration_Click(null, null); // Show the first plot on start-up.
    }
    #endregion

    #region Helper Methods
    /// <summary>
    /// Used to highlight the button that has been clicked.
    /// </summary>
    private void highlightButton() {
      switch (GRAPH) {
        case ACCELERATION:
          // Set the color of "Acceleration" button to yellow and the other buttons to default.
          cmdAcceleration.ForeColor = Color.Yellow;
          cmdRpmDistance.ForeColor = Color.Black;
          cmdDShaftTorque.ForeColor = Color.Black;
          cmdRpmTime.ForeColor = Color.Black;
          cmdSpeedDist.ForeColor = Color.Black;
          cmdGearProfiles.ForeColor = Color.Black;
          break;
        case RPM_DISTANCE:
          // Set the color of "RPM_DISTANCE" button to yellow and the other buttons to default.
          cmdRpmTime.ForeColor = Color.Black;
          cmdAcceleration.ForeColor = Color.Black;
          cmdRpmDistance.ForeColor = Color.Yellow;
          cmdDShaftTorque.ForeColor = Color.Black;
          cmdSpeedDist.ForeColor = Color.Black;
          cmdGearProfiles.ForeColor = Color.Black;
          break;
        case RPM_TIME:
          // Set the color of "RPM_TIME" button to yellow and the other buttons to default.
          cmdRpmTime.ForeColor = Color.Yellow;
          cmdAcceleration.ForeColor = Color.Black;
          cmdRpmDistance.ForeColor = Color.Black;
          cmdDShaftTorque.ForeColor = Color.Black;
          cmdSpeedDist.ForeColor = Color.Black;
          cmdGearProfiles.ForeColor = Color.Black;
          break;
        case DRIVE_SHAFT_TORQUE:
          // Set the color of "DRIVE_SHAFT_TORQUE" button to yellow and the other buttons to default.
          cmdRpmTime.ForeColor = Color.Black;
          cmdAcceleration.ForeColor = Color.Black;
          cmdRpmDistance.ForeColor = Color.Black;
          cmdDShaftTorque.ForeColor = Color.Yellow;
          cmdSpeedDist.ForeColor = Color.Black;
          cmdGearProfiles.ForeColor = Color.Black;
          break;
        case VELOCITY_DISTANCE:
          // Set the color of "VELOCITY_DISTANCE" button to yellow and the other buttons to default.
          cmdSpeedDist.ForeColor = Color.Yellow;
          cmdRpmTime.ForeColor = Color.Black;
          cmdAcceleration.ForeColor = Color.Black;
          cmdRpmDistance.ForeColor = Color.Black;
          cmdDShaftTorque.ForeColor = Color.Black;
          cmdGearProfiles.ForeColor = Color.Black;
          break;
        case GEAR_PROFILE:
          // Set the color of "GEAR_PROFILE" button to yellow and the other buttons to default.
          cmdGearProfiles.ForeColor = Color.Yellow;
          cmdSpeedDist.ForeColor = Color.Black;
          cmdRpmTime.ForeColor = Color.Black;
          cmdAcceleration.ForeColor = Color.Black;
          cmdRpmDistance.ForeColor = Color.Black;
          cmdDShaftTorque.ForeColor = Color.Black;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Gets the (n) trough from the data. A trough is defined as
    /// f(x) > f(x-2) < f(x-4).
    /// </summary>
    /// <param name="troughNum">The (n) trough to return.</param>
    /// <param name="data">The data array to extract the trough from.</param>
    /// <returns>The minimum value (trough).</returns>
    private double ExtractMin(int troughNum, double[] data) {
      if (data == null) {
        throw new ArgumentNullException("data", "Data array cannot be null.");
      }
      if (data.Length == 0) {
        throw new ArgumentException("Data array cannot be empty.", "data");
      }
      double localTrough = data[0];
      // n = Number of troughs obtained, i = Index of data.
      int n = 0, i = 4;
      // Scanning starts at index 4 so i-4 is valid; arrays shorter than 5 skip the loop and return
      // data[0]. If fewer than troughNum troughs exist, the last one found is returned, or data[0]
      // when none is found.
      while ((n < troughNum) && (i < data.Length)) {
        // Only every second sample is compared, so a dip one sample wide between equal neighbours
        // is not seen. For 9, 8, 7, 8, 9 at i = 4: 9 > 7 and 7 < 9, so the trough is 7.
        if ((data[i] > data[i - 2]) && (data[i - 2] < data[i - 4])) {
          localTrough = data[i - 2];
          n++;
        }
        i++;
      }
      return localTrough;
    }

    /// <summary>
    /// Clears the chart and makes it Y and X axis auto-scale,
    /// also resets to the original legend visibility.
    /// </summary>
    private void ClearChart() {
      // Every plot handler calls this first, so axis limits and legend settings from the previous
      // chart never leak into the next one.
      chartAdvancedPlots.Plots.Clear();
      chartAdvancedPlots.LegendVisible = legendVisible;
      // Zero width is the value the designer also sets for this chart.
      chartAdvancedPlots.LegendWidth = 0;
      // Null limits let the chart auto-scale; only the RPM plots set a minimum again afterwards.
      chartAdvancedPlots.MinimumYAxis = null;
      chartAdvancedPlots.MinimumXAxis = null;
      chartAdvancedPlots.MaximumYAxis = null;
      chartAdvancedPlots.MaximumXAxis = null;
    }

    /// <summary>
    /// Finds the minimum value in an array of values, and returns it.
    /// </summary>
    /// <param name="values">An array of numerical values.</param>
    /// <returns>The minimum value in the array.</returns>
    private double minValue(double[] values) {
      // Throws on an empty array because of values[0]; the loop also compares element 0 with
      // itself, which is harmless.
      double minVal = values[0];
      for (int i = 0; i < values.Length; i++) {
        if (values[i] < minVal) {
          minVal = values[i];
        }
      }
      return minVal;
    }

    /// <summary>
    /// Gets the legend label for the plot.
    /// </summary>
    /// <param name="strDesc">Vehicle name.</param>
    /// <param name="len">Length of string to be returned.</param>
    /// <returns>The legend label.</returns>
    private string GetLegendLabel(string strDesc,int len) {
      // Cuts names longer than len to keep legend entries short; the full name is still passed to
      // the tooltip text. For "Gear 1 - Roadster" and len 15 the label is "Gear 1 - Roadst".
      if (strDesc.Length > len) {
        return strDesc.Substring(0,len);
      } else {
        return strDesc;
      }
    }

    #endregion

    #region Event Handlers
    /// <summary>
    /// Plots the vehicle acceleration.
    /// </summary>
    private void cmdAcceleration_Click(object sender, EventArgs e) {
      GRAPH = ACCELERATION;

      ClearChart();

      chartAdvancedPlots.Title = "Vehicle Acceleration Profile";
      // Axis units come from the first vehicle only, so all result sets are taken to share units.
      chartAdvancedPlots.xAxisLabel = "Time (" + results[0].Time.Units + ")";
      chartAdvancedPlots.yAxisLabel = "Acceleration (g)";

      // Used to generate a color's for each plot.
      ColorList cLst = new ColorList();

      foreach (ResultSet rs in results) {
        double[] acceleration = rs.Acceleration.Data, time = rs.Time.Data;

        List<PointD> pntLocalList = new List<PointD>();

        // time must be at least as long as acceleration, or indexing time[i] throws.
        for (int i = 0; i < acceleration.Length; i++) {
          // Dividing by 9.81 turns m/s² into g; 19.62 becomes 2.0 g.
          pntLocalList.Add(
            new PointD(
              (decimal)time[i],
              (decimal)acceleration[i] / 9.81m
            )
          );
        }

        chartAdvancedPlots.Plots.Add(
          new PlotD(
            pntLocalList.ToArray(),
            GetLegendLabel(rs.VehicleName,15),
            cLst.NextColor(),
            rs.VehicleName + Environment.NewLine +
            "Acceleration: <Y>g, Time: <X>s",
            rs.VehicleName
          )
        );
      }

      highlightButton();
    }

    /// <summary>
    /// Plots the engine RPM against the distance.
    /// </summary>
    private void cmdRpmDistance_Click(object sender, EventArgs e) {
      GRAPH = RPM_DISTANCE;

      ClearChart();

      // Assume that we will plot the whole area.
      double minYAxis = double.MaxValue;

      chartAdvancedPlots.Title = "Engine Speed vs Distance (1/4 mile)";
      chartAdvancedPlots.xAxisLabel = "Distance (" + results[0].Distance.Units + ")";
      chartAdvancedPlots.yAxisLabel = "Engine Speed (" + results[0].GearShiftProfile.Units + ")";

      // Used to generate a color's for each plot.
      ColorList cLst = new ColorList();

      foreach (ResultSet rs in results) {
        double[] gearShift = rs.GearShiftProfile.Data, distance = rs.Distance.Data;

        List<PointD> pntLocalList = new List<PointD>();

        for (int i = 0; i < gearShift.Length; i++) {
          // Points stop at the first sample past a quarter mile, so the x axis ends near that
          // distance. Distance is taken to rise steadily, because nothing later is checked.
          if (distance[i] > SI.milesToMetres(0.25)) {
            break;
          }
          pntLocalList.Add(
            new PointD(
              (decimal)distance[i],
              (decimal)gearShift[i]
            )
          );
        }

        // The y axis starts at the lowest first trough of engine speed across all vehicles, so the
        // low part before the first shift is dropped. This uses the whole array, not just the
        // quarter-mile part.
        minYAxis = Math.Min(minYAxis, ExtractMin(1, gearShift));
        // Set on every pass so the last value is the minimum over all vehicles already added.
        chartAdvancedPlots.MinimumYAxis = (decimal)minYAxis;

        chartAdvancedPlots.Plots.Add(
          new PlotD(
            pntLocalList.ToArray(),
            GetLegendLabel(rs.VehicleName,15),
            cLst.NextColor(),
            rs.VehicleName + Environment.NewLine +
            "Engine Speed: <Y>rpm, Distance: <X>m",
            rs.VehicleName
          )
        );
      }

      highlightButton();
    }

    /// <summary>
    /// Plots the drive shaft torque.
    /// </summary>
    private void cmdDShaftTorque_Click(object sender, EventArgs e) {
      GRAPH = DRIVE_SHAFT_TORQUE;

      ClearChart();

      chartAdvancedPlots.Title = "Drive Shaft Torque";
      chartAdvancedPlots.xAxisLabel = "Time (" + results[0].Time.Units + ")";
      chartAdvancedPlots.yAxisLabel = "Drive Shaft Torque (Nm)";

      // Used to generate a color's for each plot.
      ColorList cLst = new ColorList();

      foreach (ResultSet rs in results) {
        double[] maxTraction = rs.MaximumTraction.Data, traction = rs.TractionSupplied.Data;
        double[] time = rs.Time.Data;

        // Vehicles without an SLR channel are skipped, so they take no color and have no legend
        // entry.
        ResultChannel chGearRatio = rs.ExtraChannelSearch("SLR");

        if (chGearRatio != null) {
          // Only the first SLR sample is used, as one fixed ratio for the whole run.
          double gearRatio = chGearRatio.Data[0];
          List<PointD> pntLocalList = new List<PointD>();
          double torque = 0;

          for (int i = 0; i < time.Length; i++) {
            // Traction * local gear ratio = Torque
            torque = Math.Min(maxTraction[i], traction[i]) * gearRatio;
            pntLocalList.Add(
              new PointD(
                (decimal)time[i],
                (decimal)torque
              )
            );
          }

          chartAdvancedPlots.Plots.Add(
            new PlotD(
              pntLocalList.ToArray(),
              GetLegendLabel(rs.VehicleName,15),
              cLst.NextColor(),
              rs.VehicleName + Environment.NewLine +
              "Torque: <Y>Nm, Time: <X>s",
              rs.VehicleName
            )
          );
        }
      }

      highlightButton();
    }

    /// <summary>
    /// Plots the engine RPM against  the time.
    /// </summary>
    private void cmdRpmTime_Click(object sender, EventArgs e) {
      GRAPH = RPM_TIME;

      ClearChart();

      // Assume that we will plot the whole area.
      double minYAxis = double.MaxValue;

      chartAdvancedPlots.Title = "Engine Speed vs Time (1/4 mile)";
      chartAdvancedPlots.xAxisLabel = "Time (" + results[0].Time.Units + ")";
      chartAdvancedPlots.yAxisLabel = "Engine Speed (" + results[0].GearShiftProfile.Units + ")";

      // Used to generate a color's for each plot.
      ColorList cLst = new ColorList();

      foreach (ResultSet rs in results) {
        double[] gearShift = rs.GearShiftProfile.Data, time = rs.Time.Data, distance = rs.Distance.Data;

        List<PointD> pntLocalList = new List<PointD>();

        for (int i = 0; i < gearShift.Length; i++) {
          // Cut off by distance, not time, so each vehicle's time axis ends when it passes a
          // quarter mile.
          if (distance[i] > SI.milesToMetres(0.25)) {
            break;
          }
          pntLocalList.Add(
            new PointD(
              (decimal)time[i],
              (decimal)gearShift[i]
            )
          );
        }

        minYAxis = Math.Min(minYAxis, ExtractMin(1, gearShift));
        chartAdvancedPlots.MinimumYAxis = (decimal)minYAxis;

        chartAdvancedPlots.Plots.Add(
          new PlotD(
            pntLocalList.ToArray(),
            GetLegendLabel(rs.VehicleName,15),
            cLst.NextColor(),
            rs.VehicleName + Environment.NewLine +
            "Engine Speed: <Y>rpm, Time: <X>s",
            rs.VehicleName
          )
        );
      }

      highlightButton();
    }

    /// <summary>
    /// Plots the car's speed against distance.
    /// </summary>
    private void cmdSpeedDist_Click(object sender, EventArgs e) {
      GRAPH = VELOCITY_DISTANCE;

      ClearChart();

      chartAdvancedPlots.Title = "Car Speed vs Distance (1/4 mile)";
      chartAdvancedPlots.xAxisLabel = "Distance (" + results[0].Distance.Units + ")";
      chartAdvancedPlots.yAxisLabel = "Car Speed (mph)";

      // Used to generate a color's for each plot.
      ColorList cLst = new ColorList();

      foreach (ResultSet rs in results) {
        double[] velocity = rs.Velocity.Data, distance = rs.Distance.Data;

        List<PointD> pntLocalList = new List<PointD>();

        for (int i = 0; i < velocity.Length; i++) {
          if (distance[i] > SI.milesToMetres(0.25)) {
            break;
          }

          pntLocalList.Add(
            new PointD(
              (decimal)distance[i],
              (decimal)SI.metresSecondToMilesHour(velocity[i])
            )
          );
        }

        chartAdvancedPlots.Plots.Add(
          new PlotD(
            pntLocalList.ToArray(),
            GetLegendLabel(rs.VehicleName,15),
            cLst.NextColor(),
            rs.VehicleName + Environment.NewLine +
            "Velocity: <Y>mph, Distance: <X>m",
            rs.VehicleName
          )
        );
      }

      highlightButton();
    }

    /// <summary>
    /// Plots the gear profile for one gear.
    /// </summary>
    private void cmdGearProfiles_Click(object sender, EventArgs e) {
      GRAPH = GEAR_PROFILE;

      ClearChart();

      chartAdvancedPlots.Title = "Gear Profile";
      chartAdvancedPlots.xAxisLabel = "Car Speed (mph)";
      chartAdvancedPlots.yAxisLabel = "Engine Speed (rpm)";
      // The legend always shows here, even for one vehicle, because each gear is a separate line.
      chartAdvancedPlots.LegendVisible = true;

      // Used to generate a color's for each plot.
      ColorList cLst = new ColorList();
      // limit counts across all vehicles, not per vehicle.
      int limit = 0; // We don't want to show too many plots on the graph at once
                     // as it looks very confusing.

      foreach (ResultSet rs in results) {
        double[] engineSpeed;
        double[] velocity = rs.ReferenceVelocity.Data;
        string vehicle = "";
        
        foreach (Gear gear in rs.GearChannels) {
          engineSpeed = gear.dEngineSpeed;

          List<PointD> pntLocalList = new List<PointD>();

          // engineSpeed must be at least as long as ReferenceVelocity. Zero samples are dropped
          // because a zero means the gear does not cover that speed, which would draw a line down
          // to the axis.
          for (int i = 0; i < velocity.Length; i++) {
            if (engineSpeed[i] != 0) {
              pntLocalList.Add(
                new PointD(
                  (decimal)SI.metresSecondToMilesHour(velocity[i]),
                  (decimal)engineSpeed[i]
                )
              );
            }
          }

          vehicle = "Gear " + gear.getGearNumber() + " - " + rs.VehicleName;
          
          chartAdvancedPlots.Plots.Add(
            new PlotD(
              pntLocalList.ToArray(),
              GetLegendLabel(vehicle,15),
              cLst.NextColor(),
              vehicle + Environment.NewLine +
              "Engine Speed: <Y>rpm, Velocity: <X>mph",
              vehicle
            )
          );

          // Limit the number of plotted lines.
          limit++;
          // The check comes after Add, so up to 11 lines are drawn. The break leaves the gear
          // loop, and the same check below ends the vehicle loop.
          if (limit > 10) {
            break;
          }
        }
        if (limit > 10) {
          break;
        }
      }

      highlightButton();
    }
    #endregion
  }
}
