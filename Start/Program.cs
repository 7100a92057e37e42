using System;
using System.IO;
using OBTEDOR.SyvaLio;
using OBTEDOR.SyvaLio.Car;
using OBTEDOR.SyvaLio.Report;
using OBTEDOR.SyvaLio.Utilities;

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
                switch (args.Length > 0 ? args[0] : "")
                {
                    case "simulate":
                        Simulate(Open(args[1]));
                        return 0;
                    case "save":
                        Open(args[1]).save(args[2]);
                        Console.WriteLine("Saved {0}", args[2]);
                        return 0;
                    case "report":
                        Console.WriteLine("Wrote {0}", Report(Open(args[1]), args[2]));
                        return 0;
                    default:
                        Console.Error.WriteLine("usage: simulate PROJECT.vrp | save PROJECT.vrp OUT.vrp | report PROJECT.vrp DIR");
                        return 2;
                }
            }
            catch (Exception e)
            {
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
            project.validateProject();
            return project;
        }

        /// <summary>
        /// Runs the vehicle, each comparison and each opponent in the project's environment.
        /// </summary>
        public static void Simulate(Project project)
        {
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
            Run(project.Vehicle, project.Environment, "Vehicle");
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            VRConfig config = VRConfig.Create();
            ReportGenerator.CompanyName = config.CompanyName;
            ReportGenerator.CompanyDescription = config.CompanyDescription;
            ReportGenerator.CompanyImageUrl = config.CompanyImageUrl;
            ReportGenerator.AllowImage = config.AllowImage;
            ReportGenerator.AllowDescription = config.AllowDescription;
            project.Report.generateReportData(project.Vehicle, dir);
            return Path.Combine(dir, "temp", "vehicle.js");
        }

        static void Run(Vehicle vehicle, OBTEDOR.SyvaLio.Environment environment, string role)
        {
            vehicle.runSim(environment);
            SimResults r = vehicle.SimResults;
            Console.WriteLine("{0}: {1}", role, vehicle.Description);
            Console.WriteLine("  0-60 mph {0:F2} s, 0-100 mph {1:F2} s, 60 ft {2:F2} s", r.ZeroTo60mph_s, r.ZeroTo100mph_s, r.ZeroTo60ft_s);
            Console.WriteLine("  1/4 mile {0:F2} s at {1:F1} mph, 1000 m {2:F2} s", r.ZeroToQuarterMile_s, r.SpeedAtQuarterMile_mph, r.ZeroTo1000m_s);
            Console.WriteLine("  top speed {0:F1} mph, max power {1:F1} bhp, max torque {2:F1} Nm", r.TopSpeed_mph, r.MaxPower_bhp, r.MaxTorque_Nm);
        }
    }
}
