/*
 * VRProjectWriter saves a Project as an indented XML .vrp file. The two-argument constructor
 * stores the project and path, adds the extension if missing, and writes the file at once; the
 * parameterless constructor leaves both null, so nothing is written. save writes a vr-project root
 * holding the main vehicle, an environment section (race and weather), then comparisons and
 * opponents. writeVehicle emits each vehicle's details, chassis, gearbox, wheels, tyres and
 * engine, with the engine curve and power adder nested inside the engine element. Numbers are
 * written with ToString, and double.MinValue is written as "0".
 */
using System;
using System.Xml;
using System.IO;

namespace OBTEDOR.SyvaLio
{
    /// <summary>
    /// This class writes a project out to a .vrp file.
    /// </summary>
    public class VRProjectWriter
    {
        #region Member Variables
            /// <summary>
            /// The project file URL.
            /// </summary>
            private String url;

            /// <summary>
            /// The project to be saved.
            /// </summary>
            private Project project;

        #endregion
        #region Constructors
            /// <summary>
            /// Constructs a project writer class.
            /// </summary>
            public VRProjectWriter()
                : base()
            { }

            /// <summary>
            /// Constructs a project writer class and saves the specified 
            /// project to the specified file URL.
            /// </summary>
            /// <param name="_projectToSave">The project to be saved.</param>
            /// <param name="_url">The project file URL.</param>
            public VRProjectWriter(Project _projectToSave, String _url)
            {
                // save reads the fields, not the constructor arguments, so both are set before the
                // call.
                url = _url;
                project = _projectToSave;

                // Check the file extension before writing.
                String ext = Path.GetExtension(url);
                // The extension is matched in any case, so "car.VRP" is kept as it is; a null url
                // makes ext null and this line throws before save's null check is reached.
                if (!ext.Equals(".vrp", StringComparison.OrdinalIgnoreCase))
                {
                    // The extension is appended, not swapped, e.g. "car" becomes "car.vrp" and
                    // "car.txt" becomes "car.txt.vrp".
                    url = url + ".vrp";
                }
                // Building the object writes the file, so errors opening or writing it come out of
                // the constructor.
                save();
            }
        #endregion

        /// <summary>
        /// Saves the project to the project file.
        /// </summary>
        private void save()
        {
            // If either field is null, save returns without writing anything.
            if (url != null && project != null)
            {

                // Create XML Writer.
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                // The using block disposes the writer and closes the file even when a write
                // throws; XmlWriter.Create with a path replaces an existing file.
                using (XmlWriter writer = XmlWriter.Create(url, settings))
                {
                    writer.WriteStartDocument();

                    writer.WriteStartElement("vr-project");
                    
                    // Write out the main project vehicle.
                    writeVehicle(writer, project.Vehicle);

                    writer.WriteStartElement("environment");

                    writer.WriteStartElement("race");
                    // Doubles go through ToString with the current culture, so the decimal
                    // separator follows the machine's locale.
                    writer.WriteElementString("start-delay", project.Environment.StartDelay.ToString());
                    writer.WriteElementString("track-slope-angle", project.Environment.SlopeAngle.ToString());
                    writer.WriteEndElement();

                    writer.WriteStartElement("weather");
                    writer.WriteElementString("weather-type", project.Environment.WeatherType.ToString());
                    // double.MinValue is treated as "not set" and written as "0"; air pressure
                    // below uses the same rule.
                    if (project.Environment.AirTemperature == double.MinValue)
                    {
                        writer.WriteElementString("air-temperature", "0");
                    }
                    else
                    {
                        writer.WriteElementString("air-temperature", project.Environment.AirTemperature.ToString());
                    }

                    if (project.Environment.AirPressure == double.MinValue)
                    {
                        writer.WriteElementString("air-pressure", "0");
                    }
                    else
                    {
                        writer.WriteElementString("air-pressure", project.Environment.AirPressure.ToString());
                    }

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    // The comparisons element is written even when the list is null, and then
                    // stays empty.
                    writer.WriteStartElement("comparisons");
                    // Write out any comparison vehicles
                    if (project.Comparisons != null)
                    {
                        // Comparison vehicles are written in list order with the same layout as
                        // the main vehicle.
                        foreach (SyvaLio.Car.Vehicle v in project.Comparisons)
                        {
                            writeVehicle(writer, v);
                        }
                    }
                    writer.WriteEndElement(); 

                    // Only Opponents is null-checked; project.Race itself is read without a check.
                    writer.WriteStartElement("opponents");
                    // Write out any opponent vehicles
                    if (project.Race.Opponents != null)
                    {
                        foreach (SyvaLio.Car.Vehicle v in project.Race.Opponents)
                        {
                            writeVehicle(writer, v);
                        }
                    }
                    writer.WriteEndElement(); 

                    writer.WriteEndElement();//vr-project

                    writer.WriteEndDocument();

                    // Flush pushes buffered output before the using block disposes the writer.
                    writer.Flush();
                }
            }
        }

        /// <summary>
        /// Writes out a vehicle element with the details of the vehicle.
        /// </summary>
        /// <param name="writer">The XmlWriter to write to.</param>
        /// <param name="vehicle">The vehicle to be written out.</param>
        private void writeVehicle(XmlWriter writer, SyvaLio.Car.Vehicle vehicle)
        {
            // A null vehicle writes no element at all, e.g. a null main vehicle leaves vr-project
            // starting with environment.
            if (writer != null && vehicle != null)
            {
                writer.WriteStartElement("vehicle");

                writer.WriteStartElement("details");
                writer.WriteElementString("manufacturer", vehicle.Manufacturer);
                writer.WriteElementString("model", vehicle.Model);
                writer.WriteElementString("year", vehicle.Year);
                writer.WriteElementString("comparison-text", vehicle.ComparisonText);
                writer.WriteEndElement();

                writer.WriteStartElement("chassis");
                // Enum values are written by name through ToString.
                writer.WriteElementString("drive-configuration", vehicle.Chassis.DriveConfig.ToString());
                writer.WriteElementString("mass", vehicle.Chassis.Mass.ToString());
                writer.WriteElementString("front-axle-weight-dist", vehicle.Chassis.FrontAxleWeightDist.ToString());
                writer.WriteElementString("wheelbase", vehicle.Chassis.Wheelbase.ToString());
                writer.WriteElementString("height", vehicle.Chassis.Height.ToString());
                writer.WriteElementString("width", vehicle.Chassis.Width.ToString());
                writer.WriteElementString("drag-coefficient", vehicle.Chassis.DragCoefficient.ToString());
                writer.WriteElementString("drag-coefficient-type", vehicle.Chassis.DragCoefficientType.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("gearbox");
                writer.WriteElementString("transmission-type", vehicle.GearBox.GearBoxConfig.ToString());
                writer.WriteElementString("gears", vehicle.GearBox.Gears.ToString());

                // The loop is bounded by the GearRatios array length, not Gears, and is 1-based,
                // e.g. a six-element array writes gear-ratio-1 to gear-ratio-6 through
                // getGearRatio(1..6).
                for (int i = 1; i <= vehicle.GearBox.GearRatios.Length; i++)
                {
                    String str = "gear-ratio-" + i.ToString();
                    writer.WriteElementString(str, vehicle.GearBox.getGearRatio(i).ToString());
                }                

                writer.WriteElementString("axle-ratio", vehicle.GearBox.FinalDriveRatio.ToString());
                writer.WriteElementString("gear-shift-delay", vehicle.GearBox.GearShiftDelay.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("wheels");
                writer.WriteElementString("front-wheel-type", vehicle.FrontWheel.WheelType.ToString());
                writer.WriteElementString("front-rim-diameter", vehicle.FrontWheel.RimDiameter.ToString());
                writer.WriteElementString("rear-wheel-type", vehicle.RearWheel.WheelType.ToString());
                writer.WriteElementString("rear-rim-diameter", vehicle.RearWheel.RimDiameter.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("tyres");
                writer.WriteElementString("front-tyre-type", vehicle.FrontTyre.TyreType.ToString());
                writer.WriteElementString("front-tyre-tread-width", vehicle.FrontTyre.TreadWidth.ToString());
                writer.WriteElementString("front-tyre-aspect-ratio", vehicle.FrontTyre.AspectRatio.ToString());
                writer.WriteElementString("rear-tyre-type", vehicle.RearTyre.TyreType.ToString());
                writer.WriteElementString("rear-tyre-tread-width", vehicle.RearTyre.TreadWidth.ToString());
                writer.WriteElementString("rear-tyre-aspect-ratio", vehicle.RearTyre.AspectRatio.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("engine");
                writer.WriteElementString("engine-size", vehicle.Engine.EngineSize.ToString());
                writer.WriteElementString("launch-speed", vehicle.Engine.LauchSpeed.ToString());
                writer.WriteElementString("rev-limiter-cut-in", vehicle.Engine.RevLimiterCutInSpeed.ToString());

                // The same double.MinValue rule as the environment applies to the engine's
                // power-correction pressure and temperature.
                if (vehicle.Engine.PowerCorrection.AirPressure_pa == double.MinValue)
                {
                    writer.WriteElementString("air-pressure", "0");
                }
                else
                {
                    writer.WriteElementString("air-pressure", vehicle.Engine.PowerCorrection.AirPressure_pa.ToString());
                }

                if (vehicle.Engine.PowerCorrection.AirTemperature_c == double.MinValue)
                {
                    writer.WriteElementString("air-temperature", "0");
                }
                else
                {
                    writer.WriteElementString("air-temperature", vehicle.Engine.PowerCorrection.AirTemperature_c.ToString());
                }

                writer.WriteStartElement("data");
                double[] p = vehicle.Engine.EngineData.power;
                double[] t = vehicle.Engine.EngineData.torque;
                double[] s = vehicle.Engine.EngineData.speed;
                // Only the power array is null-checked. Speed and torque are indexed by its
                // length, so they must be at least as long as power.
                if (p != null)
                {
                    for (int j = 0, k = p.Length; j < k; j++)
                    {
                        writer.WriteStartElement("value");
                        writer.WriteElementString("speed", s[j].ToString());
                        writer.WriteElementString("torque", t[j].ToString());
                        writer.WriteElementString("power", p[j].ToString());
                        writer.WriteEndElement();
                    }
                }

                writer.WriteEndElement();

                writer.WriteStartElement("power-adder");
                
                writer.WriteElementString("stages", vehicle.PowerAdder.NoStages.ToString());
                // Mass is written with two decimals, e.g. 12.5 as "12.50", while the stage values
                // below use plain ToString.
                writer.WriteElementString("mass", String.Format("{0:F2}", vehicle.PowerAdder.Mass));

                SyvaLio.Car.Stage[] st = vehicle.PowerAdder.Stages;
                if (st != null)
                {
                    // Stages are numbered from 1 in element names (stage-1, stage-2, and so on)
                    // while reading the 0-based array.
                    for (int j = 1; j <= st.Length; j++)
                    {
                        String str = "stage-" + j.ToString();
                        writer.WriteStartElement(str);
                        writer.WriteElementString("kick-in-gear", st[j - 1].kickInGear.ToString());
                        writer.WriteElementString("kick-in-speed", st[j - 1].kickInSpeed.ToString());
                        writer.WriteElementString("increase-power", st[j - 1].increasePower.ToString());
                        writer.WriteElementString("start-percent", st[j - 1].startPercent.ToString());
                        writer.WriteElementString("time-to-max-power", st[j - 1].timeToMaxBhp.ToString());
                        writer.WriteEndElement();
                    }
                }

                // These three closes end power-adder, engine and vehicle in that order, so
                // power-adder is nested inside engine.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
