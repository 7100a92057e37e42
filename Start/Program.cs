/*
 * Runs one command-line job per call. Main picks the job from the first argument, Open loads and
 * validates the project file, and a helper then simulates, reports, sweeps, shows an analyser
 * window or imports an engine. Every simulation goes through Run, which runs a vehicle in the
 * project's environment and prints its timings, so a job prints one block for each vehicle it
 * simulates. The window jobs need two calls in order: the analyser opens its form first, and only
 * then does RunWindow run the message loop on it. Main returns 0 on success, 2 for an unknown or
 * missing command, and 1 for any exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OBTEDOR.SyvaLio;
using OBTEDOR.SyvaLio.Car;
using OBTEDOR.SyvaLio.Report;
using OBTEDOR.SyvaLio.Simulator;
using OBTEDOR.SyvaLio.Utilities;
using OBTEDOR.SyvaLio.VREngine;

namespace Start
{
    /// <summary>
    /// Stands in for the host program: one command a job, each creating the project's own classes
    /// and setting them going.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                // With no arguments the empty command falls to the usage text. A known command
                // with too few arguments throws IndexOutOfRangeException, which the catch below
                // turns into exit code 1.
                switch (args.Length > 0 ? args[0] : "")
                {
                    case "simulate":
                        Simulate(Open(args[1]));
                        return 0;
                    case "save":
                        // Unlike the other commands, this opens the project without
                        // validateProject, so a project that would fail validation is still saved
                        // to the output path.
                        Project project = new Project();
                        project.open(args[1]);
                        project.save(args[2]);
                        Console.WriteLine("Saved {0}", args[2]);
                        return 0;
                    case "report":
                        Console.WriteLine("Wrote {0}", Report(Open(args[1]), args[2]));
                        return 0;
                    case "sweep":
                        // MIN and MAX are parsed with the current culture's number format.
                        Sweep(Open(args[1]), args[2], double.Parse(args[3]), double.Parse(args[4]));
                        return 0;
                    case "sweep2":
                        Sweep2(Open(args[1]), args[2], double.Parse(args[3]), double.Parse(args[4]), args[5], double.Parse(args[6]), double.Parse(args[7]));
                        return 0;
                    case "plots":
                        Project plotted = Open(args[1]);
                        new AdvancedPlots().LaunchAnalyser(Results(plotted, plotted.Comparisons, "Comparison"));
                        // LaunchAnalyser only opens the form; RunWindow keeps the process running
                        // until the user closes it.
                        RunWindow();
                        return 0;
                    case "race":
                        Project raced = Open(args[1]);
                        new DragRace().LaunchAnalyser(Results(raced, raced.Race.Opponents, "Opponent"));
                        RunWindow();
                        return 0;
                    case "import":
                        Import(Open(args[1]), new EngineImport());
                        return 0;
                    case "licence":
                        ProductInfo info = ProductInfo.Create();
                        Console.WriteLine("Status: {0}", info.Status);
                        Console.WriteLine("Licence type: {0}", info.LicenseType);
                        Console.WriteLine("Days left: {0}", info.getLicenseDaysLeft());
                        return 0;
                    default:
                        Console.Error.WriteLine("usage: simulate PROJECT.vrp | save PROJECT.vrp OUT.vrp | report PROJECT.vrp DIR | sweep PROJECT.vrp PARAM MIN MAX | sweep2 PROJECT.vrp P1 MIN1 MAX1 P2 MIN2 MAX2 | plots PROJECT.vrp | race PROJECT.vrp | import PROJECT.vrp | licence");
                        return 2;
                }
            }
            catch (Exception e)
            {
                // Only the message is shown, not the stack trace, and every failure, from a bad
                // argument to a file error, gives exit code 1.
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Opens and validates a project file, as the host does before any run.
        /// </summary>
        public static Project Open(string path)
        {
            Project project = new Project();
            project.open(path);
            // Validation runs after open because it checks the project that was just loaded.
            project.validateProject();
            return project;
        }

        /// <summary>
        /// Runs the vehicle, each comparison and each opponent in the project's environment.
        /// </summary>
        public static void Simulate(Project project)
        {
            // All three groups share one Environment object, so every vehicle runs under the same
            // conditions. The vehicle comes first, then the comparisons, then the opponents, each
            // group in list order.
            Run(project.Vehicle, project.Environment, "Vehicle");
            foreach (Vehicle v in project.Comparisons)
                Run(v, project.Environment, "Comparison");
            foreach (Vehicle v in project.Race.Opponents)
                Run(v, project.Environment, "Opponent");
        }

        /// <summary>
        /// Simulates the vehicle and writes its report data to DIR\temp\vehicle.js, with the
        /// report preferences of vr.ini handed to the report generator.
        /// </summary>
        public static string Report(Project project, string dir)
        {
            // The vehicle is simulated first so that its results exist when the report data is
            // generated below.
            Run(project.Vehicle, project.Environment, "Vehicle");
            // CreateDirectory makes DIR and DIR\temp as needed and does nothing when they already
            // exist.
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            VRConfig config = VRConfig.Create();
            // These report settings are static on ReportGenerator. They are set before
            // generateReportData and stay set for any later report in the same process.
            ReportGenerator.CompanyName = config.CompanyName;
            ReportGenerator.CompanyDescription = config.CompanyDescription;
            ReportGenerator.CompanyImageUrl = config.CompanyImageUrl;
            ReportGenerator.AllowImage = config.AllowImage;
            ReportGenerator.AllowDescription = config.AllowDescription;
            project.Report.generateReportData(project.Vehicle, dir);
            // The path is built here rather than read back from the generator, so it names where
            // the data is expected to be written.
            return Path.Combine(dir, "temp", "vehicle.js");
        }

        /// <summary>
        /// A sweep parameter by its SweepParameterList name; any other name is Unknown, which the
        /// sweepers refuse.
        /// </summary>
        static SweepParameterList Parameter(string name)
        {
            // IsDefined with a string matches member names exactly and case-sensitively. A number
            // string such as "1" is not a name, so it also becomes Unknown instead of being parsed
            // as a value.
            if (!Enum.IsDefined(typeof(SweepParameterList), name))
                return SweepParameterList.Unknown;
            return (SweepParameterList)Enum.Parse(typeof(SweepParameterList), name);
        }

        public static SingleSweeper Sweep(Project project, string parameter, double min, double max)
        {
            // The limits go to the constructor. The sweep runs and prints its table, then each of
            // the four optima is extracted and printed in turn.
            SingleSweeper sweeper = new SingleSweeper(project.Vehicle, project.Environment, Parameter(parameter), min, max);
            sweeper.RunSweep();
            sweeper.PrintResults();
            double best, value;
            // best and value are reused for each metric, and each extract call overwrites both
            // before Optimum reads them.
            sweeper.extractOptimum0to60mph(out best, out value);
            // For example, a best of 4.567 s at value 3 of a parameter named P prints "Optimum
            // 0-60 mph: 4.57 s at P 3".
            Optimum("0-60 mph", sweeper.optimum0to60mphExists(), best, "s", sweeper.ParameterName + " " + value);
            sweeper.extractOptimum0to60ft(out best, out value);
            Optimum("60 ft", sweeper.optimum0to60ftExists(), best, "s", sweeper.ParameterName + " " + value);
            sweeper.extractOptimum0toQuarterMile(out best, out value);
            Optimum("1/4 mile", sweeper.optimum0toQuarterMileExists(), best, "s", sweeper.ParameterName + " " + value);
            sweeper.extractOptimumET(out best, out value);
            Optimum("ET speed", sweeper.optimumETSpeedExists(), best, "mph", sweeper.ParameterName + " " + value);
            return sweeper;
        }

        public static DoubleSweeper Sweep2(Project project, string parameter1, double min1, double max1, string parameter2, double min2, double max2)
        {
            // Here the limits are set as properties after construction and before RunSweep, rather
            // than through the constructor as in Sweep.
            DoubleSweeper sweeper = new DoubleSweeper(project.Vehicle, project.Environment, Parameter(parameter1), Parameter(parameter2));
            sweeper.Parameter1MinValue = min1;
            sweeper.Parameter1MaxValue = max1;
            sweeper.Parameter2MinValue = min2;
            sweeper.Parameter2MaxValue = max2;
            sweeper.RunSweep();
            sweeper.PrintResults();
            double best, value1, value2;
            // Each pair is filled with a parameter's name and its value at the optimum, for
            // example "P1 2, P2 0.5".
            string at = "{0} {1}, {2} {3}";
            sweeper.extractOptimum0to60mph(out best, out value1, out value2);
            // Here an optimum counts as found only when its best value is above zero; a best of
            // zero or less prints the "none" line.
            Optimum("0-60 mph", best > 0, best, "s", string.Format(at, sweeper.Parameter1Name, value1, sweeper.Parameter2Name, value2));
            sweeper.extractOptimum0to60ft(out best, out value1, out value2);
            Optimum("60 ft", best > 0, best, "s", string.Format(at, sweeper.Parameter1Name, value1, sweeper.Parameter2Name, value2));
            sweeper.extractOptimum0toQuarterMile(out best, out value1, out value2);
            Optimum("1/4 mile", best > 0, best, "s", string.Format(at, sweeper.Parameter1Name, value1, sweeper.Parameter2Name, value2));
            sweeper.extractOptimumET(out best, out value1, out value2);
            Optimum("ET speed", best > 0, best, "mph", string.Format(at, sweeper.Parameter1Name, value1, sweeper.Parameter2Name, value2));
            return sweeper;
        }

        static void Optimum(string metric, bool exists, double best, string unit, string where)
        {
            // exists chooses between the two lines, and when it is false, best and where are not
            // printed.
            if (exists)
                Console.WriteLine("Optimum {0}: {1:F2} {2} at {3}", metric, best, unit, where);
            else
                Console.WriteLine("Optimum {0}: none within the sweep limits", metric);
        }

        /// <summary>
        /// Simulates the vehicle and the given others, and takes each one's result set under its
        /// description, as the host hands them to an analyser.
        /// </summary>
        public static List<ResultSet> Results(Project project, ArrayList others, string role)
        {
            // The vehicle's set is added first, so index 0 is always the project's vehicle and the
            // others follow in list order. With n others the list holds n + 1 sets.
            List<ResultSet> results = new List<ResultSet>();
            Run(project.Vehicle, project.Environment, "Vehicle");
            results.Add(project.Vehicle.sim.extractAllData(project.Vehicle.Description));
            // foreach casts each ArrayList element to Vehicle, so an element of any other type
            // throws InvalidCastException.
            foreach (Vehicle v in others)
            {
                Run(v, project.Environment, role);
                results.Add(v.sim.extractAllData(v.Description));
            }
            return results;
        }

        /// <summary>
        /// Runs the message loop until the window that the analyser opened is closed.
        /// </summary>
        static void RunWindow()
        {
            // The last entry of OpenForms is taken as the form the analyser just opened, and
            // Application.Run returns when that form closes.
            Application.Run(Application.OpenForms[Application.OpenForms.Count - 1]);
        }

        /// <summary>
        /// Shows the engine import dialog; an engine read from the chosen file replaces the
        /// vehicle's engine curves and power correction, and the vehicle is simulated again.
        /// </summary>
        public static void Import(Project project, EngineImport dialog)
        {
            // ShowDialog blocks until the dialog closes, and the engine is changed only when its
            // open button was used.
            dialog.ShowDialog();
            if (!dialog.bOpenClicked)
            {
                Console.WriteLine("Nothing was imported.");
                return;
            }
            Engine engine = project.Vehicle.Engine;
            // Each ArrayList becomes a double[]. An element that is not a double throws
            // InvalidCastException, and any curves already assigned above it stay assigned.
            engine.EngineData.speed = (double[])dialog.speedData.ToArray(typeof(double));
            engine.EngineData.torque = (double[])dialog.torqueData.ToArray(typeof(double));
            engine.EngineData.power = (double[])dialog.powerData.ToArray(typeof(double));
            engine.PowerCorrection = dialog.powerFactor;
            // Max throws on an empty power or torque array, which Main reports as exit code 1; the
            // engine has already been changed by that point.
            Console.WriteLine("Imported engine: peak power {0:F1} bhp, peak torque {1:F1} Nm ({2})",
                engine.EngineData.power.Max(), engine.EngineData.torque.Max(), engine.PowerCorrection.Name);
            // Simulating again makes the printed timings reflect the imported curves and power
            // correction.
            Run(project.Vehicle, project.Environment, "Vehicle");
        }

        static void Run(Vehicle vehicle, OBTEDOR.SyvaLio.Environment environment, string role)
        {
            // runSim fills vehicle.SimResults, so it has to run before the results are read.
            vehicle.runSim(environment);
            SimResults r = vehicle.SimResults;
            Console.WriteLine("{0}: {1}", role, vehicle.Description);
            // Times are printed with two decimals, and speeds, power and torque with one.
            Console.WriteLine("  0-60 mph {0:F2} s, 0-100 mph {1:F2} s, 60 ft {2:F2} s", r.ZeroTo60mph_s, r.ZeroTo100mph_s, r.ZeroTo60ft_s);
            Console.WriteLine("  1/4 mile {0:F2} s at {1:F1} mph, 1000 m {2:F2} s", r.ZeroToQuarterMile_s, r.SpeedAtQuarterMile_mph, r.ZeroTo1000m_s);
            Console.WriteLine("  top speed {0:F1} mph, max power {1:F1} bhp, max torque {2:F1} Nm", r.TopSpeed_mph, r.MaxPower_bhp, r.MaxTorque_Nm);
        }
    }
}
