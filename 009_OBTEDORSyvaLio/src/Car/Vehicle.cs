/*
 * Vehicle groups the car's parts (chassis, engine, gearbox, front and rear wheels and tyres, power
 * adder) with display text, and turns them into a performance run on a VSim simulator. runSim
 * creates a new simulator and initialises it in a fixed order: chassis, gearbox, front wheels,
 * rear wheels, engine, environment, power-adder stages, then the power adder. It throws at the
 * first initialiser that returns false, then runs the simulation, prints peak figures and fills
 * SimResults. The validate methods check the same inputs against ranges and throw a user-facing
 * message at the first bad value, and validateVehicle runs all of them. runSim does not call the
 * validators itself. The public sim field keeps the last simulator, which printSimulation and the
 * results both read.
 */
using System;
using System.Drawing;
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.Car
{
    /// <summary>
    /// This class holds the details of a vehicle.
    /// </summary>
    public class Vehicle
    {
        #region Member Variables
            /// <summary>
            /// The chassis of the vehicle.
            /// </summary>
            public Chassis Chassis;
            
            /// <summary>
            /// The vehicle engine.
            /// </summary>
            public Engine Engine;
    		
            /// <summary>
            /// The vehicle gear box.
            /// </summary>
            public GearBox GearBox;
            
            /// <summary>
            /// The front wheels of the vehicle.
            /// </summary>
            public Wheel FrontWheel;

            /// <summary>
            /// The vehicle front tyres.
            /// </summary>
            public Tyre FrontTyre;

            /// <summary>
            /// Vehicle rear wheel.
            /// </summary>
            public Wheel RearWheel;
    		
            /// <summary>
            /// Vehicle rear tyres.
            /// </summary>
            public Tyre RearTyre;
    		
            /// <summary>
            /// Power adder information for the vehicle.
            /// </summary>
            public PowerAdder PowerAdder;

            /// <summary>
            /// An object that can hold extra user information.
            /// </summary>
            private Object tag;

            /// <summary>
            /// The simulation results for the vehicle.
            /// </summary>
            private SimResults simResults;

            /// <summary>
            /// The vehicle simulation.
            /// </summary>
            public VSim sim;
        #endregion

        #region Properties
            /// <summary>
            /// Gets the results.
            /// </summary>
            public SimResults SimResults
            {
                // Stays null until the first successful runSim reaches populateSimResults; each
                // later successful run replaces it with a new SimResults object.
                get { return simResults; }
            }
            /// <summary>
            /// Sets/gets the comparison text.
            /// </summary>
            public String ComparisonText
            {
                get { return comparisonText; }
                set
                {
                    // No checks are made on the value; VRProjectWriter writes it out as the
                    // vehicle's comparison-text element.
                    comparisonText = value;
                }
            }

            /// <summary>
            /// Sets/gets the vehicle tag object.
            /// </summary>
            public Object Tag
            {
                // Nothing in this class reads the tag, so it only carries whatever object a caller
                // attaches.
                get { return tag; }
                set { tag = value; }
            }

            /// <summary>
            /// Sets/gets the vehicle color.
            /// </summary>
            public Color Color
            {
                // The colour defaults to blue; it is not passed to the simulator, and the project
                // writer does not save it.
                get { return color; }
                set { color = value; }
            }
        #endregion

        #region Member Variables
            /// <summary>
            /// The vehicle manufacturer.
            /// </summary>
            private String manufacturer = "";
            
            /// <summary>
            /// The vehicle model.
            /// </summary>
            private String model = "";
            
            /// <summary>
            /// The vehicle year.
            /// </summary>
            private String year = "";
    		
            /// <summary>
            /// The vehicle comparison text.
            /// </summary>
            private String comparisonText = "";

            /// <summary>
            /// The vehicle colour.
            /// </summary>
            private Color color = Color.Blue;
        #endregion

    		#region Constructors
            /// <summary>
            ///  Constructs the vehicle class.
            /// </summary>
            public Vehicle()
            {
                // Initialise all the elements of the car and send default values
                // to objects as created.
                this.Chassis = new Chassis();
                // Every part is created here so runSim and the validators can use them without
                // null checks. The new PowerAdder has NoStages 0 and a null Stages array, because
                // only the NoStages setter allocates stages.
                this.Engine = new Engine();
                this.PowerAdder = new PowerAdder();
                this.GearBox = new GearBox();
                // Front and rear get separate Wheel and Tyre objects, so each axle can have its
                // own sizes; a new Tyre starts as a road tyre.
                FrontWheel = new Wheel();
                RearWheel = new Wheel();
                FrontTyre = new Tyre();
                RearTyre = new Tyre();
            }
        #endregion
    	
    	#region Properties
            /// <summary>
            /// Sets/gets the vehicle manufacturer.
            /// </summary>
            public String Manufacturer
            {
                // A null manufacturer makes validateChassis throw a NullReferenceException on
                // .Length instead of its own message.
                get { return manufacturer; }
                set { manufacturer = value; }
            }

            /// <summary>
            /// Sets/gets the vehicle model.
            /// </summary>
            public String Model
            {
                get { return model; }
                set { model = value; }
            }

            /// <summary>
            /// Sets/gets the vehicle year.
            /// </summary>
            public String Year
            {
                get { return year; }
                set { year = value; }
            }

            /// <summary>
            /// Gets a readonly description of the vehicle.
            /// </summary>
            public String Description
            {
                get
                {
                    // The parts are joined with single spaces whether or not they are empty, e.g.
                    // manufacturer "Zed", model "Four" and an empty year give "Zed Four " with a
                    // trailing space.
                    String str = this.Manufacturer + " " + this.Model + " " + this.Year;
                    return str;
                }
            }
        #endregion
    	
        #region Public Methods
            /// <summary>
            /// Runs the vehicle simulation of performance.
            /// </summary>
            /// <param name="conditions">The race environment conditions.</param>
            public void runSim(Environment conditions)
            {
                // sim is replaced before any initialisation. After a failed run it refers to a
                // partly initialised simulator, while SimResults still holds the previous run's
                // values.
                sim = new SyvaLio.Simulator.VSim();

                // res is overwritten by each initialiser and tested straight after it, so any
                // false result stops the run with a message naming that part.
                bool res = true;
    				
                // Set the simulator with the chassis values.
                DriveLineConfig driveLineConfig = this.Chassis.DriveConfig;
                // initChassis takes width and height before wheelbase, which is not the order
                // these locals are declared in, so keep the argument order in step with the
                // simulator's signature.
                double mass = this.Chassis.Mass;
                double frontAxleWeightDist = this.Chassis.FrontAxleWeightDist;
                double wheelbase = this.Chassis.Wheelbase;
                double dragCoef = this.Chassis.DragCoefficient;
                double width = this.Chassis.Width;
                double height = this.Chassis.Height;
                res = sim.initChassis(driveLineConfig, mass, frontAxleWeightDist, width, height, wheelbase, dragCoef);
                if (!res)
                {
                    throw new Exception("There was a problem initialising the vehicle " +
                        "chassis information.  Please check that you have entered the " +
                        "correct details for your vehicle chassis.");
                }
                
                // Set the simulator with the gearbox values.
                GearBoxConfig gearBoxConfig = this.GearBox.GearBoxConfig;
                int gears = this.GearBox.Gears;
                double finalDriveRatio = this.GearBox.FinalDriveRatio;
                // Gear ratios are read 1-based through getGearRatio(i + 1) into a 0-based array,
                // e.g. with 5 gears ratio[0] is gear 1 and ratio[4] is gear 5. A negative Gears
                // makes this allocation throw an OverflowException.
                double[] ratio = new double[gears];
                for (int i = 0; i < gears; i++)
                {
                    ratio[i] = this.GearBox.getGearRatio(i + 1);
                }
                double gearShiftDelay = this.GearBox.GearShiftDelay;
                res = sim.initGearBox(gearBoxConfig, 
                                        gears, 
                                        ratio, 
                                        finalDriveRatio, 
                                        gearShiftDelay);

                if (!res)
                {
                    throw new Exception("There was a problem initialising the vehicle " +
                        "gearbox information.  Please check that you have entered the " +
                        "correct details for your vehicle gearbox.");
                }

                // Set the simulator with the front wheel values.
                double frontTreadWidth = FrontTyre.TreadWidth;
                // The tread width is scaled by 1/1000, e.g. 225 becomes a section width of 0.225;
                // the aspect ratio is passed on unchanged.
                double frontSectionWidth = (frontTreadWidth / 1000);
                double frontAspectRatio = FrontTyre.AspectRatio;
                double frontRimDiameter = FrontWheel.RimDiameter;
                // The rim diameter is held in inches and goes through SI.inchesToMetres before
                // being passed as the wheel diameter.
                double frontWheelDiameter = SI.inchesToMetres(frontRimDiameter);
                TyreType  frontTyreType = FrontTyre.TyreType;
                WheelType frontWheelType = FrontWheel.WheelType;
                res = sim.initFrontWheel(frontSectionWidth, 
                                            frontAspectRatio, 
                                            frontWheelDiameter, 
                                            frontTyreType, 
                                            frontWheelType);
                if (!res)
                {
                    throw new Exception("There was a problem initialising the vehicle " +
                        "front wheels information.  Please check that you have entered the " +
                        "correct details for your vehicle front wheels.");
                }

                // Set the simulator with the rear wheel values.
                double rearTreadWidth = RearTyre.TreadWidth;
                // The rear axle uses the same scaling and conversion as the front, so a change to
                // one side's units must be made to both.
                double rearSectionWidth = (rearTreadWidth / 1000);
                double rearAspectRatio = RearTyre.AspectRatio;
                double rearRimDiameter = RearWheel.RimDiameter;
                double rearWheelDiameter = SI.inchesToMetres(rearRimDiameter);
                TyreType  rearTyreType = RearTyre.TyreType;
                WheelType rearWheelType = RearWheel.WheelType;
                res = sim.initRearWheel(rearSectionWidth, 
                                        rearAspectRatio, 
                                        rearWheelDiameter, 
                                        rearTyreType, 
                                        rearWheelType);
                if (!res)
                {
                    throw new Exception("There was a problem initialising the vehicle " +
                        "rear wheels information.  Please check that you have entered the " +
                        "correct details for your vehicle rear wheels.");
                }

                // Set the simulator with the engine values.
                double launchSpeed = this.Engine.LauchSpeed;
                double engineSize = this.Engine.EngineSize;
                double revLimitCutInSpeed = this.Engine.RevLimiterCutInSpeed;
                // Speed, torque and power are parallel arrays describing one engine curve and are
                // passed as they are held by EngineData; the project writer reads them index by
                // index in the same way.
                double[] engineSpeed = this.Engine.EngineData.speed;
                double[] engineTorque = this.Engine.EngineData.torque;
                double[] enginePower = this.Engine.EngineData.power;
                PowerCorrection powerCorrection = this.Engine.PowerCorrection;
                res = sim.initEngine(engineSize, 
                                        launchSpeed, 
                                        revLimitCutInSpeed, 
                                        engineSpeed, 
                                        engineTorque, 
                                        enginePower,
                                        powerCorrection,
                                        true);
                if (!res)
                {
                    throw new Exception("There was a problem initialising the vehicle " +
                        "engine information.  Please check that you have entered the " +
                        "correct details for your vehicle engine.");
                }

                // Set the simulator with the environment values.
                double slopeAngle = 0;
                double airTemperature = 0;
                double airPressure = 0;
                double startDelay = 0;
                WeatherType weatherType;

                // A null environment throws instead of running with the zero defaults above, so
                // environment settings are mandatory. By this point the chassis, gearbox, wheels
                // and engine are already loaded into sim.
                if (conditions != null)
                {
                    slopeAngle = conditions.SlopeAngle;
                    airTemperature = conditions.AirTemperature;
                    airPressure = conditions.AirPressure;
                    startDelay = conditions.StartDelay;
                    weatherType = conditions.WeatherType;
                    res = sim.initEnvironment(slopeAngle, 
                                                airTemperature, 
                                                airPressure, 
                                                startDelay, 
                                                weatherType);
                    if (!res)
                    {
                        throw new Exception("There was a problem initialising the " +
                            "race environment information.  Please check that you have " +
                            "entered the correct details for the race environment.");
                    }
                }
                else
                {
                    throw new Exception("Race environment settings must be supplied.");
                }

                // Set the simulator with the power adder values.
                Stage[] stage = this.PowerAdder.Stages;
                // Stages are added only when NoStages is positive and the array exists; the loop
                // itself is bounded by the array length.
                int noStages = this.PowerAdder.NoStages;
                if(noStages > 0 && stage != null)
                {
                    double kisp;
                    double incp;
                    double stpc;
                    double time = 0;
                    int kign = 0;
                    if (stage.Length != 0)
                    {
                        for (int i = 0; i < stage.Length; i++)
                        {
                            // addPowerAdderStage takes speed, gear, power, percent and time in
                            // that order, which is not the order these values are read.
                            kisp = stage[i].kickInSpeed;
                            incp = stage[i].increasePower;
                            kign = stage[i].kickInGear;
                            stpc = stage[i].startPercent;
                            time = stage[i].timeToMaxBhp;
                            // The (int) cast truncates the start percentage, e.g. 37.9 is passed
                            // as 37.
                            sim.addPowerAdderStage(kisp, kign, incp, (int)stpc, time);
                        }
                    }    
                }
    				
                double powerMass = this.PowerAdder.Mass;
                // initPowerAdder is called even when there are no stages, so the power adder mass
                // always reaches the simulator, and the nitro type is always GearAndRpm.
                res = sim.initPowerAdder(powerMass, NitroType.GearAndRpm);
                if (!res)
                {
                    throw new Exception("There was a problem initialising the " +
                        "vehicle power adder information.  Please check that you have " +
                        "entered the correct details for your vehicle power adders.");
                }

                // Run the simulation.
                if (res)
                {
                    // Every false result has already thrown, so res is true here. Any exception
                    // from running, printing or collecting results is replaced by this one generic
                    // message.
                    try
                    {
                        sim.runSimulation();
                        // printSimulation runs before the results are gathered and does not catch
                        // extraction errors. A failure there skips populateSimResults entirely,
                        // while populateSimResults itself tolerates single failures.
                        printSimulation();
                        // The simulator is passed in for the null check, but the extraction calls
                        // below read the sim field, which is the same object when called from
                        // runSim.
                        populateSimResults(sim);
                    }
                    catch (Exception)
                    {
                        throw new Exception("Unable to run the vehicle simulation.");
                    }
                }
            }

            /// <summary>
            /// Populates the simulation results of the vehicles performance.
            /// </summary>
            /// <param name="vSim">The simulation with the results to gather.</param>
            private void populateSimResults(VSim vSim)
            {
                if (vSim == null)
                {
                    throw new Exception("A simulation must be run to populate the vehicle performance results.");
                }

                // A new results object is created before extraction, so a later run never keeps
                // stale values in its fields.
                simResults = new SimResults();

                // Each metric starts at 0 and is set to -1 if its extraction throws, so -1 marks a
                // failed value in SimResults. Each call has its own try block so one failure does
                // not stop the others, and failures are reported on Console.Error.
                double maxPowerBhp = 0;
                double maxTorqueNm = 0;
                double topSpeedMph = 0;
                double zeroTo60mphS = 0;
                double zeroTo100mphS = 0;
                double zeroToMaxSpeedS = 0;
                double zeroTo60FtS = 0;
                double speedAt60Ft = 0;
                double zeroToQuarterMileS = 0;
                double speedAtQuarterMile = 0;
                double zeroTo1000mS = 0;
                double speedAt1000m = 0;

                try
                {
                    maxPowerBhp = sim.extractMaximumPower_bhp();
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting maximum power for vehicle.");
                    maxPowerBhp = -1;
                }

                try
                {
                    maxTorqueNm = sim.extractMaximumTorque_Nm();
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting maximum torque for vehicle.");
                    maxTorqueNm = -1;
                }

                try
                {
                    double topSpeedMps = sim.extractMaximumVelocity_ms();
                    // The simulator reports velocity in metres per second; it is converted so the
                    // stored top speed is in mph.
                    topSpeedMph = SI.metresSecondToMilesHour(topSpeedMps);
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting top speed for vehicle.");
                    topSpeedMph = -1;
                }

                try
                {
                    // The 60 mph target is converted to metres per second before the query, and
                    // the answer is a time in seconds.
                    zeroTo60mphS = sim.extractTimeToVelocity_s(SI.milesHourToMetresSecond(60));
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting 0-60mph time for vehicle.");
                    zeroTo60mphS = -1;
                }

                try
                {
                    zeroTo100mphS = sim.extractTimeToVelocity_s(SI.milesHourToMetresSecond(100));
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting 0-100mph time for vehicle.");
                    zeroTo100mphS = -1;
                }

                try 
                {
                    // Top speed is extracted again rather than reusing the value above, so this
                    // block still runs if the earlier conversion failed. It asks how long the car
                    // takes to reach the simulator's own maximum velocity.
                    double topSpeedMps = sim.extractMaximumVelocity_ms();
                    zeroToMaxSpeedS = sim.extractTimeToVelocity_s(topSpeedMps);
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting time to top speed for vehicle.");
                    zeroToMaxSpeedS = -1;
                }

                try
                {
                    // Distance queries take metres, so 60 ft is converted first, and the speed at
                    // that distance is converted back to mph.
                    zeroTo60FtS = sim.extractTimeToDistance_s(SI.feetToMetres(60));
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting 0-60ft time for vehicle.");
                    zeroTo60FtS = -1;
                }

                try
                {
                    double speed = sim.extractVelocityAtDistance_ms(SI.feetToMetres(60));
                    speedAt60Ft = SI.metresSecondToMilesHour(speed);
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting speed at 60ft for vehicle.");
                    speedAt60Ft = -1;
                }

                try
                {
                    // The quarter mile is passed as 0.25 miles converted to metres.
                    zeroToQuarterMileS = sim.extractTimeToDistance_s(SI.milesToMetres(0.25));
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting 0-1/4mi time for vehicle.");
                    zeroToQuarterMileS = -1;
                }

                try
                {
                    double speed = sim.extractVelocityAtDistance_ms(SI.milesToMetres(0.25));
                    speedAtQuarterMile = SI.metresSecondToMilesHour(speed);
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting speed at 1/4mi for vehicle.");
                    speedAtQuarterMile = -1;
                }

                try
                {
                    // 1000 is already in metres, the unit the other distance queries are converted
                    // to, so it is passed unchanged.
                    zeroTo1000mS = sim.extractTimeToDistance_s(1000);
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting 0-1000m time for vehicle.");
                    zeroTo1000mS = -1;
                }

                try
                {
                    double speed = sim.extractVelocityAtDistance_ms(1000);
                    speedAt1000m = SI.metresSecondToMilesHour(speed);
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error extracting speed at 1000m for vehicle.");
                    speedAt1000m = -1;
                }

                // The values are written only after every extraction has run, through the property
                // that returns the object created above.
                this.SimResults.MaxPower_bhp = maxPowerBhp;
                this.SimResults.MaxTorque_Nm = maxTorqueNm;
                this.SimResults.TopSpeed_mph = topSpeedMph;
                this.SimResults.ZeroTo60mph_s = zeroTo60mphS;
                this.SimResults.ZeroTo100mph_s = zeroTo100mphS;
                this.SimResults.ZeroToMaxSpeed_s = zeroToMaxSpeedS;
                this.SimResults.ZeroTo60ft_s = zeroTo60FtS;
                this.SimResults.SpeedAt60ft_mph = speedAt60Ft;
                this.SimResults.ZeroToQuarterMile_s = zeroToQuarterMileS;
                this.SimResults.SpeedAtQuarterMile_mph = speedAtQuarterMile;
                this.SimResults.ZeroTo1000m_s = zeroTo1000mS;
                this.SimResults.SpeedAt1000m_mph = speedAt1000m;

                // Terminal speed is the quarter-mile speed, so it is -1 whenever that extraction
                // failed.
                this.SimResults.TerminalSpeed_mph = speedAtQuarterMile;
            }

            /// <summary>
            /// Prints out peak power/torque and top speed information.
            /// </summary>
            public void printSimulation()
            {
                // Before any runSim, sim is null and nothing is printed. Extraction errors here
                // are not caught, and raw unrounded doubles are printed in the order speed, power,
                // torque.
                if (sim != null)
                {
                    double maxTorqueNm = sim.extractMaximumTorque_Nm();
                    double topSpeedMps = sim.extractMaximumVelocity_ms();
                    double maxPowerBhp = sim.extractMaximumPower_bhp();
                    double topSpeedMph = SI.metresSecondToMilesHour(topSpeedMps);

                    System.Console.WriteLine("Max Speed: {0}", topSpeedMph);
                    System.Console.WriteLine("Max Power: {0}", maxPowerBhp);
                    System.Console.WriteLine("Max Torque: {0}", maxTorqueNm);
                }
            }

            /// <summary>
            /// Checks the values entered into the chassis tab are valid.
            /// </summary>
            public void validateChassis()
            {
                // The Length test alone would let whitespace through, so the Trim test follows,
                // e.g. "   " passes the first check and fails the second.
                if (Manufacturer.Length < 1)
                {
                    throw new Exception("Vehicle manufacturer must be entered.");
                }
                if (Manufacturer.Trim().Length < 1)
                {
                    throw new Exception("Vehicle manufacturer must be entered.");
                }

                if (Model.Length < 1)
                {
                    throw new Exception("Vehicle model must be entered.");
                }
                if (Model.Trim().Length < 1)
                {
                    throw new Exception("Vehicle model must be entered.");
                }

                // The vehicle year is optional.
                if (Year.Length >= 1)
                {
                    // The year is optional: empty passes and only whitespace is rejected. Its
                    // content is not checked, so non-numeric text such as "abc" passes.
                    if (Year.Trim().Length < 1)
                    {
                        throw new Exception("Year of manufacture cannot contain empty spaces.");
                    }
                }

                // A null chassis skips these checks without error, although runSim would then fail
                // on its first chassis read.
                if (this.Chassis != null)
                {
                    if (this.Chassis.Height <= 0)
                    {
                        throw new Exception("Chassis height must be set to a positive numerical value.");
                    }
                    if (this.Chassis.Width <= 0)
                    {
                        throw new Exception("Chassis width must be set to a positive numerical value.");
                    }

                    // Both ends are inclusive, e.g. 0.6 passes and 0.61 fails.
                    if (this.Chassis.DragCoefficient < 0.2 || this.Chassis.DragCoefficient > 0.6)
                    {
                        throw new Exception("Drag coefficient must be between 0.2 and 0.6");
                    }

                    // The front axle share is a percentage with inclusive ends, so 0 and 100 are
                    // both accepted.
                    if (this.Chassis.FrontAxleWeightDist < 0 || this.Chassis.FrontAxleWeightDist > 100)
                    {
                        throw new Exception("Front axle weight distribution must be between 0% and 100%.");
                    }

                    if (this.Chassis.Mass <= 0)
                    {
                        throw new Exception("Vehicle mass must be set to a positive numerical value.");
                    }

                    if (this.Chassis.Wheelbase <= 0)
                    {
                        throw new Exception("Wheelbase must be set to a positive numerical value.");
                    }
                }
            }

            /// <summary>
            /// Checks the values entered into the gearbox tab are valid.
            /// </summary>
            public void validateGearBox()
            {
                if (this.GearBox != null)
                {
                    if (this.GearBox.FinalDriveRatio <= 0)
                    {
                        throw new Exception("Final Drive Ratio must be set to a positive numerical value.");
                    }

                    if (this.GearBox.Gears <= 0)
                    {
                        throw new Exception("The number of gears must be set.");
                    }

                    // Only negative delays are rejected; a delay of zero passes.
                    if (this.GearBox.GearShiftDelay < 0)
                    {
                        throw new Exception("Gear Shift Delay must be set to a positive numerical value.");
                    }
                    
                    // This uses the same 1-based getGearRatio indexing as runSim, and only runs
                    // once Gears is known to be positive.
                    for (int i = 0; i < this.GearBox.Gears; i++)
                    {
                        if (this.GearBox.getGearRatio(i + 1) <= 0)
                        {
                            throw new Exception("Gear Ratio #" + (i + 1) + " must be set to a positive numerical value.");
                        }
                    }
                }
            }

            /// <summary>
            /// Checks the values entered into the engine tab are valid.
            /// </summary>
            public void validateEngine()
            {
                if (this.Engine != null)
                {
                    // Only the scalar engine settings are checked; the speed, torque and power
                    // arrays passed to the simulator are not.
                    if (this.Engine.EngineSize <= 0)
                    {
                        throw new Exception("Vehicle engine size must be set to a positive numerical value.");
                    }
                    if (this.Engine.LauchSpeed <= 0)
                    {
                        throw new Exception("Vehicle launch speed must be set to a positive numerical value.");
                    }
                    if (this.Engine.RevLimiterCutInSpeed <= 0)
                    {
                        throw new Exception("Vehicle rev limiter cut-in speed must be set to a positive numerical value.");
                    }
                }
            }

            /// <summary>
            /// Checks the values entered into the power adder tab are valid.
            /// </summary>
            public void validatePowerAdder()
            {
                if (this.PowerAdder != null)
                {
                    // A mass of zero is accepted; only negative values are rejected.
                    if (this.PowerAdder.Mass < 0)
                    {
                        throw new Exception("Power Adder mass must be set to a positive numerical value.");
                    }

                    // Setting a negative NoStages assigns noStages before the array allocation
                    // throws, so the field can still hold a negative count that this check
                    // catches.
                    if (this.PowerAdder.NoStages < 0)
                    {
                        throw new Exception("The number of stages in the power adder must be set.");
                    }

                    // The null test sits in the loop condition, so a null Stages array means no
                    // stage checks; stages are checked in array order and reported 1-based.
                    for (int i = 0; this.PowerAdder.Stages != null && i < this.PowerAdder.Stages.Length; i++)
                    {
                        if (this.PowerAdder.Stages[i].increasePower < 0)
                        {
                            throw new Exception("Power Adder stage " + (i + 1) + " power increase must be a positive numerical value.");
                        }

                        // The upper limit of 7 is fixed here.
                        if (this.PowerAdder.Stages[i].kickInGear < 1 || this.PowerAdder.Stages[i].kickInGear > 7)
                        {
                            // The gear limit of 1 to 7 is inclusive and does not depend on
                            // GearBox.Gears, e.g. gear 6 passes for a five-speed gearbox.
                            throw new Exception("Power Adder stage " + (i + 1) + " kick-in gear must be between 1 and " + 7 + ".");
                        }

                        if (this.PowerAdder.Stages[i].kickInSpeed < 0)
                        {
                            throw new Exception("Power Adder stage " + (i + 1) + " kick-in speed must be a positive numerical value.");
                        }

                        // Both ends are inclusive; runSim later truncates this value to an int.
                        if (this.PowerAdder.Stages[i].startPercent < 0 || this.PowerAdder.Stages[i].startPercent > 100)
                        {
                            throw new Exception("Power Adder stage " + (i + 1) + " start percentage must be between 0% and 100%.");
                        }

                        if (this.PowerAdder.Stages[i].timeToMaxBhp < 0)
                        {
                            throw new Exception("Power Adder stage " + (i + 1) + " time to max power must be a positive numerical value.");
                        }
                    }
                }
            }

            /// <summary>
            /// Checks the values entered into the wheels and tyres tab are valid.
            /// </summary>
            public void validateWheelsAndTyres()
            {
                // Rim checks run only when both wheels exist; if either is null, neither is
                // checked.
                if (FrontWheel != null && RearWheel != null)
                {
                    if (FrontWheel.RimDiameter <= 0)
                    {
                       throw new Exception("Front wheel rim diameter must be set to a positive numerical value.");
                    }
                    if (RearWheel.RimDiameter <= 0)
                    {
                        throw new Exception("Rear wheel rim diameter must be set to a positive numerical value.");
                    }
                }

                // Tyre checks likewise need both tyres, and they test the front tyre before the
                // rear, each aspect ratio before its tread width.
                if (FrontTyre != null && RearTyre != null)
                {
                    if (FrontTyre.AspectRatio <= 0)
                    {
                        throw new Exception("Front Tyre Aspect ratio must be set to a positive numerical value.");
                    }
                    if (FrontTyre.TreadWidth <= 0)
                    {
                        throw new Exception("Front Tyre Tread Width must be set to a positive numerical value.");
                    }
                    if (RearTyre.AspectRatio <= 0)
                    {
                        throw new Exception("Rear Tyre Aspect ratio must be set to a positive numerical value.");
                    }
                    if (RearTyre.TreadWidth <= 0)
                    {
                        throw new Exception("Rear Tyre Tread Width must be set to a positive numerical value.");
                    }
                }
            }

            /// <summary>
            /// Performs validation on all vehicle information input
            /// before the simulation is run.
            /// </summary>
            public void validateVehicle()
            {
                // Groups are checked in this order, which differs from runSim's order (wheels come
                // before engine here); the first failure throws and later groups go unchecked.
                validateChassis();
                validateGearBox();
                validateWheelsAndTyres();
                validateEngine();
                validatePowerAdder();
            }
        #endregion
    }
}
