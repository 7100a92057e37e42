/*
 * Simulates a vehicle accelerating in a straight line over a fixed grid of road speeds rather than
 * over time steps. Each init method checks and stores one group of inputs (chassis, gearbox,
 * wheels, engine curves, environment and an optional power adder) and records a success flag.
 * runSimulation runs only when every flag except the power adder is set. It then derives friction,
 * rolling resistance, air density, the air-corrected power curve and inertias, applies any
 * overrides from a properties file, and calls mainLoop. mainLoop fills shared per-step arrays of
 * forces, acceleration, actual velocity, time and distance, plus per-gear arrays. The extract
 * methods read or look up values in those arrays, so they hold results only after a run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBTEDOR.SyvaLio.Simulator
{
    public class VSim
    {
        #region Defined Local Variables

        /// <summary>
        /// Upper bound on gear count. initGearBox enforces it, and so does the kick-in gear check
        /// of the gear-and-rpm power adder stage.
        /// </summary>
        public const int maxGears = 7;            
        public const int maxPAStages = 3;           
        /// <summary>
        /// Marks an air temperature or pressure as not given. For that value, applyAirChanges skips
        /// its correction and calcAirDensity uses the PowerCorrection reference instead. It is
        /// compared with ==, so callers must pass exactly this constant.
        /// </summary>
        public const double nullAir = -1.7976931348623157e+308;
        /// <summary>
        /// Traction modifiers run from -4 to +4. The six-argument initEnvironment maps each step to
        /// a tractive index.
        /// </summary>
        public const int tractionModifierRange = 4; 
        /// <summary>
        /// Gravitational acceleration in m/s², used for weight, grade and rolling-resistance forces
        /// and for the weight split across axles.
        /// </summary>
        private const double g = 9.81;      
        private const double gasConstDry = 287.05;  
        /// <summary>
        /// Wheel reports inertia per wheel; mainLoop multiplies by this to get a value for a whole
        /// axle.
        /// </summary>
        private const int wheelsPerAxle = 2;        

        #endregion
            #region Simulation Variables

        /// <summary>
        /// Returns the current velocity grid: the top speed in m/s that a run integrates up to, and
        /// the spacing between velocity steps.
        /// </summary>
        public void getSimSettings(out double dMaxVelocity_ms, out double dResolution_ms)
        {
            dMaxVelocity_ms = SIM_INTEGRATION_LIMIT;
            dResolution_ms = SIM_INTEGRATION_STEP;
        }
        /// <summary>
        /// Accepts new grid settings only when both are positive and the limit exceeds the step;
        /// otherwise it keeps the old values and returns false. runSimulation rebuilds the grid
        /// from these values on every run. A smaller step gives more rows in every result array.
        /// </summary>
        public bool setSimSettings(double dMaxVelocity_ms, double dResolution_ms)
        {
            bool bRet = false;
            if (Helper.isPositive(dMaxVelocity_ms) && Helper.isPositive(dResolution_ms)
                && (dMaxVelocity_ms > dResolution_ms))
            {
                SIM_INTEGRATION_LIMIT = dMaxVelocity_ms;
                SIM_INTEGRATION_STEP = dResolution_ms;
                bRet = true;
            }
            return bRet;
        }

            #endregion
            #region Chassis Variables measured in KG/M/S^2

        /// <summary>
        /// Working mass used in every force and acceleration formula. runSimulation resets it each
        /// run to chassis mass plus power adder mass, so added mass never accumulates over repeated
        /// runs.
        /// </summary>
        private double g_m = 0.0;       
        private double g_mChassis = 0.0;
        private DriveLineConfig g_DlId; 
        /// <summary>
        /// Front weight share in percent. The traction formulas divide it by 100 to split the
        /// static load between axles; for example, 60 gives 40% of the weight on the rear.
        /// </summary>
        private double g_mf = 0.0;      
        /// <summary>
        /// Centre of gravity height. It is not an input: initVehicleProperties sets it each run as
        /// body height times kcg.
        /// </summary>
        private double g_cgz = 0.0;  
        private double g_wb = 0.0;  
        private double g_h = 0.0;      
        private double g_w = 0.0;      

        /// <summary>
        /// Turns body height into centre of gravity height. The CofGHeightMultiplier entry of the
        /// properties file can override it.
        /// </summary>
        private double kcg = 0.375;         
        /// <summary>
        /// Turns height times width into frontal area. The FrontalAreaMultiplier entry of the
        /// properties file can override it.
        /// </summary>
        private double fa = 0.85;           
        
        #endregion
            #region Drive Train Variables measured in KG/M/S^2

        private Gear[] g_arrGears;                      
        private GearBoxConfig g_boxId;                  
        private int g_numGears;                         
        private double g_ratf = 0.0;                    
        /// <summary>
        /// Gear shift delay in seconds. mainLoop adds it to the elapsed time at each upshift and
        /// lets the car only lose speed during it.
        /// </summary>
        private double g_sd = 0.0;         
        /// <summary>
        /// Driveline loss percentages, one for automatic gearboxes and one for all others. They
        /// apply only when the engine figures are flywheel values, and the properties file can
        /// override both.
        /// </summary>
        private double g_autoDLoss = 15.0;              
        private double g_manuDLoss = 10.0;              
        private double g_frtArea = 0.0;                   
        private double g_cd = 0.0;                    
        private Wheel g_frtWheel;     
        private Wheel g_rrWheel;      

        #endregion
            #region Engine Tune/Amplifier Variables measured in KG/M/S^2

        private double g_engineLaunch = 0.0;            
        private double[] g_arrEngineSpeed;              
        private double[] g_arrEngineTorque;             
        private double[] g_arrEnginePower;              
        /// <summary>
        /// Copy of the power curve exactly as given to initEngine. It is never modified, so each
        /// run can restore the working curve from it.
        /// </summary>
        private double[] g_arrEnginePowerInit;
        /// <summary>
        /// Engine power including any power adder, one entry per velocity step, written by
        /// mainLoop.
        /// </summary>
        private double[] g_arrEnginePowerPA;            
        private double g_engineSize = 0.0;              
        private double g_revLimiter = 0.0;              
        private List<PAStage> g_PowerAdder = new List<PAStage>();   
        private PowerCorrection g_pcf;      

        /// <summary>
        /// Extra ratio multiplied in with the gear and final drive ratios wherever engine speed or
        /// wheel force is derived. It stays 1.0 unless the properties file sets PrimaryDriveRatio.
        /// </summary>
        private double g_primaryDriveRat = 1.0;
        /// <summary>
        /// Rolling resistance coefficient. Each run replaces it with the calcRollingResistance
        /// value, and the properties file may then replace that.
        /// </summary>
        private double g_cr = 0.06;
        /// <summary>
        /// Shaft inertias used in the equivalent mass: g_igs2 is scaled by the final drive ratio
        /// squared, and g_igs1 by final drive times gear ratio, squared.
        /// </summary>
        private double g_igs1 = 0.02;
        private double g_igs2 = 0.02;
        /// <summary>
        /// Crankshaft inertia for each engine displacement band. initCrankShaftInertia picks one by
        /// engine size, and each can be overridden from the properties file.
        /// </summary>
        private double g_icr_less2litre = 8.77769e-04;
        private double g_icr_2_3p5litre = 1.170358e-03;
        private double g_icr_3p5_5litre = 1.755537e-03;
        private double g_icr_5_6p5litre = 2.633306e-03;
        private double g_icr_6p5_8litre = 3.511075e-03;
        private double g_icr_great8litre = 4.388844e-03;

        #endregion
        #region Environment Variables

        private double g_roadGradient = 0.0;        
        private double g_airTemp = 0.0;             
        private double g_airPressure = 0.0;         
        private double g_cf = 0.0;             
        private double g_startDelay = 0.0;             
        /// <summary>
        /// Multiplier on the tyre friction coefficient. It is 1.0 unless the six-argument
        /// initEnvironment sets it.
        /// </summary>
        private double g_tractiveIndex = 1.0;       
        private WeatherType g_weatherType;          
        private double g_airDensity = 0.0;
        private double g_PAMass = 0.0;
        private NitroType g_PAStageType;
        private double g_icr = 0.0;                 
        /// <summary>
        /// Effective rolling radius of the driven wheels, from initSLRc. It converts road speed to
        /// wheel rotation and axle torque to road force throughout mainLoop.
        /// </summary>
        private double g_SLRc = 0.0;                
        /// <summary>
        /// Driveline loss in percent, taken off every tractive force as (1 - g_DL/100). It is zero
        /// unless the engine figures are flywheel values.
        /// </summary>
        private double g_DL = 0.0;                  
        private bool g_atFlyWheel = false;          
        /// <summary>
        /// Only the WriteData entry of the properties file sets this, and nothing shown clears it.
        /// Once on, every later run of this object also writes the CSV file.
        /// </summary>
        private bool g_bWriteData = false;          

        /// <summary>
        /// Reference air conditions (temperature in °C, pressure in Pa) selected through the pcf
        /// argument of initEngine. applyAirChanges and calcAirDensity scale power and density
        /// against them.
        /// </summary>
        public static PowerCorrection DIN = new PowerCorrection("DIN", 20.0, 101325.0);
        public static PowerCorrection SAE = new PowerCorrection("SAE", 25.0, 99000.0);
        public static PowerCorrection EEC = new PowerCorrection("SAE", 25.0, 99000.0);
        public static PowerCorrection STP = new PowerCorrection("STP", 15.5, 103300.0);
        #endregion
            #region result data arrays measurement in Seconds/Metres/Kilograms

        /// <summary>
        /// Budget of velocity steps with no acceleration. Each such step still advances time by
        /// MAX_VEL_ACCURACY seconds at constant speed; after the budget is spent, time and distance
        /// stop changing.
        /// </summary>
        private int MAX_VEL_STEPS = 5;
        private double MAX_VEL_ACCURACY = 2.0;
        /// <summary>
        /// Default grid of 0 to 150 m/s in steps of 0.2 m/s, changed through setSimSettings.
        /// </summary>
        private double SIM_INTEGRATION_LIMIT = 150.0;
        private double SIM_INTEGRATION_STEP = 0.2;

        /// <summary>
        /// Reference velocity grid. Index xVx in every result array and per-gear array refers to
        /// the velocity g_arrVx[xVx].
        /// </summary>
        private double[] g_arrVx;                           
        private double[] g_arrFxl;                          
        private double[] g_arrFxm;                          
        /// <summary>
        /// Total resistance per step: aerodynamic drag plus rolling resistance and the grade
        /// component of weight.
        /// </summary>
        private double[] g_arrFxn;                      
        private double[] g_arrAx;                       
        private double[] g_arrFxt;                          
        /// <summary>
        /// Actual velocity per step. It follows the grid while the car accelerates and holds its
        /// last value once acceleration stops.
        /// </summary>
        private double[] g_arrVxa;                      
        private double[] g_arrS;                        
        private double[] g_arrT;                        
        private double[] g_arrConstPower;               
        private int[] g_arrGearNum;                     
        private double[] g_arrGearRpm;                 

        #endregion
        #region SyvaLio.Simulator Public Methods

        public VSim()           
        {
        }

        /// <summary>
        /// Sets the power adder mass and activation mode. A mass of zero is accepted. Call it
        /// before addPowerAdderStage, because each overload throws unless the stored mode matches
        /// its own. runSimulation adds the mass to the chassis mass, not this method.
        /// </summary>
        public bool initPowerAdder(double dMass_kg, NitroType stageActivation)
        {
            bool bRet = false;
            if ((Helper.isValidMeasure(dMass_kg)) || (Helper.isZero(dMass_kg)))
            {
                g_PAMass = dMass_kg;
                g_PAStageType = stageActivation;
                bRet = true;
            }
            bInitPowerAdder = bRet;
            return bRet;
        }
        /// <summary>
        /// Adds a stage triggered by elapsed time. Once the run time reaches the delay,
        /// start_Percent of the increase is added; the rest then ramps in over time_to_max_Bhp.
        /// Returns false without adding if the increase, percentage, delay or ramp time fails its
        /// check; the delay and ramp time may be zero.
        /// </summary>
        public bool addPowerAdderStage(double timeDelay_s, double increase_Bhp,
                                        int start_Percent, double time_to_max_Bhp)
        {
            bool bRet = false;

            if (g_PAStageType != NitroType.TimeDelay) { throw new Exception("PA must be initialised to be a Time Delay nitro system to use this PA stage adder method."); }


            if (Helper.isValidMeasure(increase_Bhp) && Helper.isPercent(start_Percent))
            {
                if ((Helper.isValidMeasure(timeDelay_s)) || (Helper.isZero(timeDelay_s)))
                {
                    if ((Helper.isValidMeasure(time_to_max_Bhp)) || (Helper.isZero(time_to_max_Bhp)))
                    {
                        // Passes -1 for kick-in rpm and gear; the time-delay branch of mainLoop
                        // never reads them.
                        g_PowerAdder.Add(new PAStage(-1, -1, increase_Bhp, timeDelay_s, 
                                                    start_Percent, time_to_max_Bhp));
                        bRet = true;
                    }
                }
            }
            return bRet;
        }
        /// <summary>
        /// Adds a stage triggered by engine rpm and gear. In mainLoop, the first stage in sorted
        /// order whose rpm and gear are both reached adds its full increase, and only that stage
        /// counts at that point. The kick-in gear must lie in 1..maxGears.
        /// </summary>
        public bool addPowerAdderStage(double kickin_Rpm, int kickin_Gear,
                                        double increase_Bhp, int start_Percent, double time_to_max_Bhp)
        {
            bool bRet = false;

            if (g_PAStageType != NitroType.GearAndRpm) { throw new Exception("PA must be initialised to be a Gear and Rpm nitro system to use this PA stage adder method."); }


            if ((Helper.isValidMeasure(kickin_Rpm) && Helper.isValidMeasure(increase_Bhp)) &&
                Helper.isPositive(kickin_Gear) && (kickin_Gear <= maxGears) &&
                Helper.isPercent(start_Percent))
            {
                if ((Helper.isValidMeasure(time_to_max_Bhp)) || (Helper.isZero(time_to_max_Bhp)))
                {
                    // Passes -1 for the time delay; the gear-and-rpm branch of mainLoop never
                    // reads it.
                    g_PowerAdder.Add(new PAStage(kickin_Rpm, kickin_Gear, increase_Bhp, -1,
                                                    start_Percent, time_to_max_Bhp));
                    bRet = true;
                }
            }

            return bRet;
        }

        #endregion
        #region SyvaLio.Simulator Private Methods: Initialisation

        /// <summary>
        /// One flag per init method, overwritten with that method's latest result. validInit
        /// requires all of them except the power adder flag.
        /// </summary>
        private bool bInitChassis = false;
        private bool bInitGearBox = false;
        private bool bInitFrontWheel = false;
        private bool bInitRearWheel = false;
        private bool bInitEngine = false;
        private bool bInitEnvironment = false;
        private bool bInitPowerAdder = false;

        /// <summary>
        /// Checks and stores the body data. Mass, wheelbase, width and height must be positive, and
        /// the front weight must pass the percentage check. Height and width are stored as given;
        /// each run derives frontal area and centre of gravity height from them.
        /// </summary>
        public bool initChassis(DriveLineConfig DLConfig_id, double dMass_kg, double dFrontWeight_per,
                                    double dWidth_m, double dHeight_m,
                                    double dWheelBase_m, double dCoeffDrag)
        {
            bool bRet = false;

            if (Helper.isValidMeasure(dMass_kg) && Helper.isValidMeasure(dWidth_m) &&
                Helper.isPercent(dFrontWeight_per) && Helper.isValidMeasure(dHeight_m) &&
                Helper.isValidMeasure(dWheelBase_m) && Helper.isValidMeasure(dCoeffDrag) &&
                Helper.isPositive(dMass_kg) && Helper.isPositive(dWheelBase_m) && Helper.isPositive(dWidth_m) && Helper.isPositive(dHeight_m))
            {
                g_DlId = DLConfig_id;
                g_m = dMass_kg;
                // Working mass and chassis mass start equal; runSimulation later rebuilds g_m from
                // g_mChassis.
                g_mChassis = dMass_kg;
                g_mf = dFrontWeight_per;
                g_wb = dWheelBase_m;
                g_cd = dCoeffDrag;
                g_h = dHeight_m;
                g_w = dWidth_m;
                bRet = true;
            }

            bInitChassis = bRet;
            return bRet;
        }
        /// <summary>
        /// Builds the gear list. iNumGears must be 1..maxGears and equal the ratio array length,
        /// the final drive must be positive, and the shift delay may be zero. If any single ratio
        /// is not positive, the method returns false at once and leaves the stored gearbox as it
        /// was.
        /// </summary>
        public bool initGearBox(GearBoxConfig GBConfig_id, int iNumGears, double[] arrGearRatios, double dFinalDriveRatio, double dGearShiftDelay)
        {
            bool bRet = false;

            // Validate arguments.
            if ((arrGearRatios != null) && (iNumGears <= maxGears) &&
                (iNumGears > 0) && (iNumGears == arrGearRatios.Length) &&
                (Helper.isValidMeasure(dFinalDriveRatio)) &&
                Helper.isPositive(dFinalDriveRatio))
            {
                if ((Helper.isValidMeasure(dGearShiftDelay)) || (Helper.isZero(dGearShiftDelay)))
                {
                    if (Helper.isPositive(arrGearRatios.Length))
                    {
                        foreach (double dGearRatio in arrGearRatios)
                            if (!Helper.isValidMeasure(dGearRatio) || !Helper.isPositive(dGearRatio))
                                return false;

                        g_boxId = GBConfig_id;
                        g_numGears = iNumGears;
                        g_ratf = dFinalDriveRatio;
                        g_sd = dGearShiftDelay;

                        g_arrGears = new Gear[iNumGears];

                        // Gear numbers start at 1 and array indices at 0, so gear i takes ratio
                        // i-1. mainLoop relies on g_arrGears[0] being first gear for launch force.
                        for (int i = 1; i <= iNumGears; i++)
                        {
                            g_arrGears[i - 1] = new Gear(i, arrGearRatios[i - 1]);
                        }

                        bRet = true;
                    }
                }
            }

            bInitGearBox = bRet;
            return bRet;
        }
        /// <summary>
        /// Front wheel: tyre width and rim diameter in metres and aspect ratio as a percentage, all
        /// positive. Wheel supplies the rolling radius for initSLRc and the inertia for the
        /// equivalent mass. The tyre type selects the column in the rolling resistance and friction
        /// tables.
        /// </summary>
        public bool initFrontWheel(double dTyreWidth_m, double dTyreAspectRatio, double dRimDiameter_m,
                                    TyreType tType, WheelType wType)
        {
            bool bRet = false;

            // Validate arguments.
            if (Helper.isValidMeasure(dTyreWidth_m) && Helper.isPercent(dTyreAspectRatio) && Helper.isValidMeasure(dRimDiameter_m))
            {
                if (Helper.isPositive(dTyreAspectRatio) && Helper.isPositive(dTyreWidth_m) && Helper.isPositive(dRimDiameter_m))
                {
                    // Create instance member of Wheel class.
                    g_frtWheel = new Wheel(dTyreWidth_m, dTyreAspectRatio, dRimDiameter_m, tType, wType);
                    bRet = true;
                }
            }

            bInitFrontWheel = bRet;
            return bRet;
        }
        /// <summary>
        /// Same checks as initFrontWheel. For rear-wheel drive, this wheel alone sets the driven
        /// radius and the tyre table column.
        /// </summary>
        public bool initRearWheel(double dTyreWidth_m, double dTyreAspectRatio, double dRimDiameter_m,
                                    TyreType tType, WheelType wType)
        {
            bool bRet = false;

            // Validate arguments.
            if (Helper.isValidMeasure(dTyreWidth_m) && Helper.isPercent(dTyreAspectRatio) && Helper.isValidMeasure(dRimDiameter_m))
            {
                if (Helper.isPositive(dTyreAspectRatio) && Helper.isPositive(dTyreWidth_m) && Helper.isPositive(dRimDiameter_m))
                {
                    // Create instance member of Wheel class.
                    g_rrWheel = new Wheel(dTyreWidth_m, dTyreAspectRatio, dRimDiameter_m, tType, wType);
                    bRet = true;
                }
            }

            bInitRearWheel = bRet;
            return bRet;
        }
        /// <summary>
        /// Takes the engine curves as three parallel arrays with one entry per speed point, all the
        /// same length and all positive. The launch rpm must be below the rev limiter. The arrays
        /// are cloned, so later changes by the caller do not affect runs. mainLoop uses the first
        /// speed entry as the lowest usable rpm and the last one, capped by the limiter, as the
        /// highest.
        /// </summary>
        public bool initEngine(double dEngineSize_l, double dEngineLaunch_rpm, double dRevLimit_rpm,
                                double[] arrSpeed_rpm, double[] arrTorque_Nm, double[] arrPower_bhp,
                                PowerCorrection pcf, bool bAtFlyWheel)
        {
            bool bRet = false;      
            g_atFlyWheel = bAtFlyWheel;
            if (arrSpeed_rpm == null) return bRet;
            if (arrPower_bhp == null) return bRet;
            if (arrTorque_Nm == null) return bRet;

            if ((arrSpeed_rpm.Length == arrTorque_Nm.Length) &&                 
                (arrSpeed_rpm.Length == arrPower_bhp.Length) &&                 
                Helper.isValidMeasure(dEngineLaunch_rpm) && Helper.isValidMeasure(dEngineSize_l) && Helper.isValidMeasure(dRevLimit_rpm) && 
                Helper.isPositive(dEngineSize_l) && Helper.isPositive(dEngineLaunch_rpm) &&     
                Helper.isPositive(Helper.arrMin(arrSpeed_rpm)) &&
                Helper.isPositive(Helper.arrMin(arrTorque_Nm)) &&
                Helper.isPositive(Helper.arrMin(arrPower_bhp)) &&
                (dEngineLaunch_rpm < dRevLimit_rpm) && (pcf != null))
            {
                foreach (double lpArrSpeed in arrSpeed_rpm)
                    if (!Helper.isValidMeasure(lpArrSpeed))
                        return false;
                foreach (double lpArrPower in arrPower_bhp)
                    if (!Helper.isValidMeasure(lpArrPower))
                        return false;
                foreach (double lpArrTorque in arrTorque_Nm)
                    if (!Helper.isValidMeasure(lpArrTorque))
                        return false;

                g_engineLaunch = dEngineLaunch_rpm;
                g_engineSize = dEngineSize_l;
                g_revLimiter = dRevLimit_rpm;

                g_arrEngineSpeed = (double[])arrSpeed_rpm.Clone();
                g_arrEngineTorque = (double[])arrTorque_Nm.Clone();
                g_arrEnginePower = (double[])arrPower_bhp.Clone();
                // A second unaltered copy of the power curve, so repeated runs start from the
                // original figures and do not compound the air correction.
                g_arrEnginePowerInit = (double[])arrPower_bhp.Clone();
                g_pcf = pcf;
                bRet = true;
            }
            
            bInitEngine = bRet;
            return bRet;
        }
        public bool initEnvironment(double dRoadGrad_degs,
            double dAirTemp_c, double dAirPressure_pa, double dStartDelay_s, WeatherType weatherType,
            int iTractionModifier)
        {
            // The five-argument overload resets the tractive index to 1.0, so the modifier has to
            // be applied after that call. If the modifier is out of range, the method returns
            // false and the index stays 1.0.
            bool bRet = initEnvironment(dRoadGrad_degs, dAirTemp_c, dAirPressure_pa, dStartDelay_s, weatherType);
            if (bRet && iTractionModifier >= -tractionModifierRange && iTractionModifier <= tractionModifierRange)
            {
                const double stepTraction = 0.05;
                // Simplifies to 1 + 0.05 × modifier. For example, -4 gives 0.8, 0 gives 1.0 and +2
                // gives 1.1. runSimulation multiplies the tyre friction coefficient by this value.
                g_tractiveIndex = 1.0 - (stepTraction * (tractionModifierRange)) + ((iTractionModifier + tractionModifierRange) * stepTraction);
            } 
            else
            {
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// Accepts a grade of -10 to +10 degrees, a temperature of -100 to 100 °C or nullAir, a
        /// pressure above zero or nullAir, and a start delay of zero or more. The start delay
        /// becomes the time of the first step, so every time result is offset by it.
        /// </summary>
        public bool initEnvironment(double dRoadGrad_degs,
            double dAirTemp_c, double dAirPressure_pa, double dStartDelay_s, WeatherType weatherType)
        {
            bool bRet = false;

            // Validate arguments.
            if ((dRoadGrad_degs >= -10.0) && (dRoadGrad_degs <= 10.0))
            {
                if (((dAirTemp_c >= -100.0) && (dAirTemp_c <= 100.0)) || (dAirTemp_c == nullAir))
                {
                    if (((dAirPressure_pa > 0) && (dAirPressure_pa <= Double.MaxValue)) || (dAirPressure_pa == nullAir))
                    {
                        if ((Helper.isValidMeasure(dStartDelay_s)) || (Helper.isZero(dStartDelay_s)))
                        {
                            g_roadGradient = dRoadGrad_degs;
                            g_airTemp = dAirTemp_c;
                            g_startDelay = dStartDelay_s;
                            g_airPressure = dAirPressure_pa;
                            g_weatherType = weatherType;
                            g_tractiveIndex = 1.0;
                            bRet = true;
                        }
                    }
                }
            }

            bInitEnvironment = bRet;
            return bRet;
        }

        #endregion
        #region SyvaLio.Simulator Private Methods: Execution

        /// <summary>
        /// The power adder is optional, so its flag is not checked here.
        /// </summary>
        private bool validInit()
        {
            return bInitChassis && bInitEngine && bInitEnvironment && bInitFrontWheel && bInitRearWheel && bInitGearBox;
        }
        /// <summary>
        /// Derives every quantity the loop needs in a fixed order, then runs mainLoop and
        /// optionally writes the CSV. Returns false without changing any results when an init step
        /// has not succeeded.
        /// </summary>
        public bool runSimulation()
        {
            bool bRet = true;

            if (!validInit())
            {
                return false;
            }

            // Tyre-table values come first so the properties file read next can override them. The
            // tractive index is applied after that read, so it also scales a friction value taken
            // from the file.
            g_cr = calcRollingResistance(g_frtWheel, g_rrWheel, g_DlId);
            g_cf = calcFriction(g_frtWheel, g_rrWheel, g_DlId, g_weatherType);

            // The properties file and the CSV output sit at the root of the drive holding the temp
            // folder, e.g. C:\ on Windows.
            string printDir = System.IO.Path.GetPathRoot(System.IO.Path.GetTempPath()); 

            ReadVSimProperties(printDir + "VRProperties.xml");
            g_cf = g_cf * g_tractiveIndex;
            // Driveline loss applies only to flywheel figures; otherwise forces are used without a
            // loss reduction.
            if (g_atFlyWheel) { g_DL = initDL(g_boxId); }
            else { g_DL = 0; }
            // Must come after ReadVSimProperties so that kcg and fa overrides from the file are
            // used.
            initVehicleProperties();
            g_airDensity = calcAirDensity(g_airTemp, g_airPressure, g_pcf);
            // Each run corrects the power curve and adds the nitrous mass afresh from the values
            // given at initialisation, so a second run gives the same results.
            g_arrEnginePower = (double[])g_arrEnginePowerInit.Clone();
            // Scales the freshly restored curve in place, so calcBhpAtRPM and the maximum-power
            // queries see corrected power.
            applyAirChanges(g_airTemp, g_airPressure, ref g_arrEnginePower);
            g_m = g_mChassis + g_PAMass;                   
            // Sorts stages by PAStage's own ordering. The gear-and-rpm branch uses the first
            // matching stage in this order.
            g_PowerAdder.Sort();                    
            // The driven-wheel radius depends on the drive configuration; all-wheel drive averages
            // the front and rear radii.
            g_SLRc = initSLRc(g_DlId, g_rrWheel.getSLR(), g_frtWheel.getSLR());
            g_icr = initCrankShaftInertia(g_engineSize);
            // The grid is rebuilt on every run, so setSimSettings calls made between runs take
            // effect.
            g_arrVx = initVxArray(SIM_INTEGRATION_LIMIT, SIM_INTEGRATION_STEP);

            bRet = mainLoop();
            if (g_bWriteData) outputAllDataArrays(printDir + "AllVRData.csv");

            return bRet;
        }

        /// <summary>
        /// Splits one line holding a whole element, such as &lt;Name&gt;value&lt;/Name&gt;, into
        /// name and text. For example, "&lt;WriteData&gt;1&lt;/WriteData&gt;" gives
        /// {"WriteData","1"}. Returns null for declarations, for lines starting with a closing tag
        /// and for lines without one, so wrapper lines are skipped. An attribute would become part
        /// of the name, which then matches no property.
        /// </summary>
        private static string[] ExtractXmlElement(string xmlElement)
        {
            if (xmlElement.StartsWith("<?") || xmlElement.StartsWith("</") || !xmlElement.Contains("</"))
                return null;

            string[] retVal = new string[2];

            int firstGreater = xmlElement.IndexOf('>');
            int secondLess = xmlElement.LastIndexOf("</");

            retVal[0] = xmlElement.Substring(1, firstGreater - 1);
            retVal[1] = xmlElement.Substring(firstGreater + 1, secondLess - firstGreater - 1);

            return (retVal);
        }

        /// <summary>
        /// Overrides model constants from a file with one element per line. A missing or empty
        /// file, or one that cannot be read, leaves every value as it was. Each line is parsed with
        /// Double.Parse under the current culture, and a line that fails is skipped on its own.
        /// Unknown names are ignored. Values read persist in the fields for later runs.
        /// </summary>
        private void ReadVSimProperties(string propertiesFile)
        {
            try
            {
                if (!System.IO.File.Exists(propertiesFile))
                    return;

                string[] lines = System.IO.File.ReadAllLines(propertiesFile);

                if (lines == null || lines.Length == 0)
                    return;

                foreach (string line in lines)
                {
                    try
                    {
                        string[] element = ExtractXmlElement(line.Trim());
                        if (element == null || element.Length != 2)
                            continue;

                        string elementName = element[0].Trim();
                        double elementValue = Double.Parse(element[1].Trim());

                        // Names must match exactly, including case. WriteData turns output on only
                        // when its value equals 1.
                        if (elementName == "AutomaticTransmissionLoss")
                            g_autoDLoss = elementValue;
                        else if (elementName == "ManualTransmissionLoss")
                            g_manuDLoss = elementValue;
                        else if (elementName == "ShaftInertiaOne")
                            g_igs1 = elementValue;
                        else if (elementName == "ShaftInertiaTwo")
                            g_igs2 = elementValue;
                        else if (elementName == "RollingResistance")
                            g_cr = elementValue;
                        else if (elementName == "PrimaryDriveRatio")
                            g_primaryDriveRat = elementValue;
                        else if (elementName == "CrankInertiaLess2Litre")
                            g_icr_less2litre = elementValue;
                        else if (elementName == "CrankInertia2-3p5Litre")
                            g_icr_2_3p5litre = elementValue;
                        else if (elementName == "CrankInertia3p5-5Litre")
                            g_icr_3p5_5litre = elementValue;
                        else if (elementName == "CrankInertia5-6p5Litre")
                            g_icr_5_6p5litre = elementValue;
                        else if (elementName == "CrankInertia6p5-8Litre")
                            g_icr_6p5_8litre = elementValue;
                        else if (elementName == "CrankInertiaGreat8Litre")
                            g_icr_great8litre = elementValue;
                        else if (elementName == "TyreCoeffFriction")
                            g_cf = elementValue;
                        else if (elementName == "CofGHeightMultiplier")
                            kcg = elementValue;
                        else if (elementName == "FrontalAreaMultiplier")
                            fa = elementValue;
                        else if (elementName == "WriteData" && elementValue == 1)
                            g_bWriteData = true;

                    }
                    catch (Exception processLineEx)
                    {
                        string msg = processLineEx.Message;
                    }
                }
            }
            catch (Exception processFileEx)
            {
                string msg = processFileEx.Message;
            }
        }

        /// <summary>
        /// Walks the velocity grid once. At each step it computes resistance, every gear's tractive
        /// force and the launch force. It picks the strongest force and its gear, adds that gear's
        /// rotating inertia as equivalent mass, and bounds the drive force by what the tyres can
        /// transmit. The resulting acceleration is then integrated into time and distance. The
        /// previous step's acceleration feeds weight transfer, and upshifts go back to adjust the
        /// previous step, so the steps must run in order.
        /// </summary>
        private bool mainLoop()
        {
            int iNumVelSteps = g_arrVx.Length; 

            double rgRad = g_roadGradient * (Math.PI / 180.0); 

            // Highest usable engine speed: the last entry of the speed table, or the rev limiter
            // if that is lower.
            double engineMaxRpm = Helper.min(g_arrEngineSpeed[g_arrEngineSpeed.Length - 1], g_revLimiter);   
            double eng_rpm, fxt, vx;                  
            double prev_bhp_add = 0.0;                   
            double hold_bhp = 0.0;                      
            // Torque at the launch rpm, found once and used for the launch force while first gear
            // is below that rpm.
            double eng_torqueInLaunch = calcTorqueAtLaunchRPM(g_engineLaunch); 
            double grRatioGr1 = g_arrGears[0].getGearRatio(); 
            bool bInLaunch = true;                  
            int iMaxVelSteps = MAX_VEL_STEPS;           
            // Peak air-corrected power in watts, used for the constant-power force curve.
            double bhpMax = SI.bhpToWatts(Helper.arrMax(g_arrEnginePower));
            // Wheel inertia for the front and rear axles, summed into the equivalent mass of
            // whichever gear drives.
            double trans2ndGearInertiaRear = g_frtWheel.getWheelInertia() * wheelsPerAxle;
            double transFinalGearInertiaRear = g_rrWheel.getWheelInertia() * wheelsPerAxle;
            g_arrFxn = new double[iNumVelSteps];            
            g_arrFxl = new double[iNumVelSteps];            
            g_arrFxm = new double[iNumVelSteps];            
            g_arrGearNum = new int[iNumVelSteps];           
            g_arrFxt = new double[iNumVelSteps];            
            g_arrAx = new double[iNumVelSteps];             
            g_arrVxa = new double[iNumVelSteps];            
            g_arrT = new double[iNumVelSteps];              
            g_arrS = new double[iNumVelSteps];              
            g_arrConstPower = new double[iNumVelSteps];     
            g_arrEnginePowerPA = new double[iNumVelSteps];  
            g_arrGearRpm = new double[iNumVelSteps];        
            g_arrGearRpm[0] = 0.0;                          
            // The per-gear arrays are reallocated on every run, so results from an earlier run
            // never leak into this one.
            foreach (Gear gear in g_arrGears)                  
            {
                gear.dEngineSpeed = new double[iNumVelSteps];
                gear.dEngineTorque = new double[iNumVelSteps];
                gear.dEquivalentMass = new double[iNumVelSteps];
                gear.dTractiveForce = new double[iNumVelSteps];
            }

            for (int xVx = 0; xVx < iNumVelSteps; xVx++)    
            {
                vx = g_arrVx[xVx];  

                // For example, with density 1.225, v 20 m/s, Cd 0.3 and area 2 m², drag is 0.5 ×
                // 1.225 × 400 × 0.3 × 2 = 147 N. On flat ground with Cr 0.02 and mass 1000 kg,
                // 196.2 N is added, for 343.2 N in total.
                g_arrFxn[xVx] = (0.5 * g_airDensity * Helper.sq(vx) * g_cd * g_frtArea) +
                            ((g_cr + Math.Sin(rgRad)) * (g_m) * g);     
                foreach (Gear gear in g_arrGears)  
                {
                    double grRatioGrx = gear.getGearRatio();
                    int grNumGrx = gear.getGearNumber();

                    // Wheel speed in rad/s times the overall ratio, converted to rpm by 30/π. For
                    // example, 10 m/s with ratios 1 × 3 × 3.5 and a 0.3 m radius gives 350 rad/s,
                    // about 3342 rpm.
                    eng_rpm = vx * g_primaryDriveRat * grRatioGrx * g_ratf / g_SLRc * (30 / Math.PI);

                    // Outside the engine table, the gear gives no force and its engine speed stays
                    // 0 for this step, so it cannot win the strongest-gear choice.
                    if ((eng_rpm < g_arrEngineSpeed[0]) || (eng_rpm > engineMaxRpm))
                    {
                        eng_rpm = 0.0;
                        gear.dEngineTorque[xVx] = 0.0;
                        gear.dTractiveForce[xVx] = 0.0;
                    }
                    else
                    {
                        if (grNumGrx == 1)
                        {
                            // First gear's rpm may not fall below its rpm at the previous step.
                            if (xVx > 0)
                            {
                                // Check for any drops.
                                if (eng_rpm < gear.dEngineSpeed[xVx - 1])
                                    eng_rpm = gear.dEngineSpeed[xVx - 1];
                            }
                            else
                            {
                                eng_rpm = 0.0;
                            }
                        }

                        double bhp = calcBhpAtRPM(eng_rpm);
                        double bhp_add = bhp;

                        // Gear-and-rpm boost: the first sorted stage whose kick-in rpm and gear
                        // are both reached adds its full increase, and the break stops any further
                        // stage from adding.
                        if (g_PAStageType == NitroType.GearAndRpm)
                        {
                            foreach (PAStage PAStageI in g_PowerAdder)
                            {
                                if (eng_rpm >= PAStageI.getKickinRpm() &&
                                    grNumGrx >= PAStageI.getKickinGear())
                                {
                                    bhp_add = bhp + PAStageI.getIncreaseBhp();
                                    break;
                                }
                            }
                        }
                        else if (g_PAStageType == NitroType.TimeDelay)
                        {
                            // hold_bhp and prev_bhp_add persist across gears and velocity steps.
                            // The boosted total from the last evaluated point is therefore carried
                            // forward, and only the change in base power since then is added.
                            bhp_add = hold_bhp + (bhp - prev_bhp_add);

                            if (xVx > 0) 
                            {
                                for (int i = 0; i < g_PowerAdder.Count; i++)    
                                {
                                    // Stage timing uses the previous step's time, because this
                                    // step's time is only known after its acceleration. When a
                                    // stage is first reached, start_Percent of its increase is
                                    // added once and the stage is marked as started.
                                    if (g_PowerAdder[i].StageStarted == false && 
                                        g_arrT[xVx - 1] >= g_PowerAdder[i].getKickinTime()) 
                                    {
                                        g_PowerAdder[i].StageStarted = true; 

                                        bhp_add += g_PowerAdder[i].getKickinPercent() / 100 * g_PowerAdder[i].getIncreaseBhp();
                                                             
                                    }
                                    else if (g_arrT[xVx - 1] > g_PowerAdder[i].getKickinTime() && 
                                            g_arrT[xVx - 1] <= g_PowerAdder[i].getKickinTime() + g_PowerAdder[i].getTimeToMaxBHP()) 
                                    {
                                        // During the ramp window, each step adds the increase
                                        // times the elapsed time fraction. For example, a 30%
                                        // start, a 2 s ramp and 0.1 s between the previous two
                                        // steps add 0.1 × 70 / 2 / 100 = 3.5% of the increase.
                                        // Because of the carry above, these increments build up.
                                        bhp_add += (g_arrT[xVx - 1] - g_arrT[xVx - 2]) * ((100 - g_PowerAdder[i].getKickinPercent()) / g_PowerAdder[i].getTimeToMaxBHP() / 100) *
                                                    g_PowerAdder[i].getIncreaseBhp();
                                    }
                                    else if (g_arrT[xVx] > g_PowerAdder[i].getKickinTime())                                                 
                                    {
                                        bhp_add += g_PowerAdder[i].getIncreaseBhp();    
                                    }
                                }
                            }
                        }
                        // When several gears are in range, the last one evaluated sets this step's
                        // recorded power.
                        g_arrEnginePowerPA[xVx] = bhp_add;                                                              

                        // Power in watts divided by angular speed (rpm × π/30 is rad/s) gives the
                        // torque for this gear.
                        gear.dEngineTorque[xVx] = SI.bhpToWatts(bhp_add) / (eng_rpm * (Math.PI / 30));                     

                        prev_bhp_add = bhp;         
                        hold_bhp = bhp_add;         

                        // Engine torque times the overall ratio, divided by the driven radius,
                        // gives the force at the road. For example, 200 N·m × 10.5 / 0.3 = 7000 N.
                        fxt = gear.dEngineTorque[xVx] * g_primaryDriveRat * grRatioGrx * g_ratf / g_SLRc;

                        // Takes the driveline loss off; for example, g_DL 15 leaves 85% of the
                        // force.
                        gear.dTractiveForce[xVx] = fxt * (1 - (g_DL / 100));           
                        gear.dEngineSpeed[xVx] = eng_rpm;
                    }
                } 
                                       
                // While first gear is below the launch rpm (including when it is below the table
                // and reads 0), the launch torque is applied through first gear. Once that ends,
                // bInLaunch stays false for the rest of the run.
                if (bInLaunch && g_arrGears[0].dEngineSpeed[xVx] < g_engineLaunch)
                {
                    g_arrFxl[xVx] = eng_torqueInLaunch * g_primaryDriveRat * grRatioGr1 * g_ratf / g_SLRc * (1 - (g_DL / 100)); 
                }
                else
                {
                    bInLaunch = false;
                    g_arrFxl[xVx] = 0.0;
                }
                g_arrFxm[xVx] = 0.0;
                // Chooses the gear with the largest positive tractive force. If no gear has
                // positive force, the gear number and rpm stay 0 for this step.
                foreach (Gear gear in g_arrGears)      
                {
                    if (gear.dTractiveForce[xVx] > g_arrFxm[xVx])          
                    {
                        g_arrGearNum[xVx] = gear.getGearNumber();          
                        g_arrFxm[xVx] = gear.dTractiveForce[xVx];          
                        g_arrGearRpm[xVx] = gear.dEngineSpeed[xVx];        

                        if (xVx > 0)                                    
                        {
                            // The previous step's rpm entry is overwritten with this step's rpm of
                            // the chosen gear, so the shift profile reads one step ahead.
                            g_arrGearRpm[xVx - 1] = gear.dEngineSpeed[xVx];        
                            // An upshift from a real gear charges the shift delay to the previous
                            // step. Velocity drops by the resistance deceleration over the delay,
                            // distance grows by the mean speed times the delay, and acceleration
                            // there becomes 0. For example, 500 N on 1000 kg over 0.5 s loses 0.25
                            // m/s.
                            if (g_arrGearNum[xVx] > g_arrGearNum[xVx - 1] && g_arrGearNum[xVx - 1] != 0)     
                            {
                                double fxn = g_arrFxn[xVx - 1] / (g_m * g);     
                                g_arrVxa[xVx - 1] -= (fxn * g * g_sd);          
                                double vxav = ((g_arrVx[xVx] + g_arrVxa[xVx - 1]) / 2) * g_sd;
                                g_arrS[xVx - 1] += vxav;                        
                                g_arrAx[xVx - 1] = 0.0;                         
                                g_arrT[xVx - 1] += g_sd;                        
                            }
                        }
                    }
                }

                // When the launch force beats every gear, it becomes the drive force for this
                // step.
                if (g_arrFxl[xVx] > g_arrFxm[xVx])
                {
                    g_arrFxm[xVx] = g_arrFxl[xVx];
                }
                // Only the driving gear gets an equivalent mass; all others get 0, so the maximum
                // taken later picks the driving gear's value. First gear also counts as driving
                // when the launch force wins.
                foreach (Gear gear in g_arrGears)                  
                {
                    double grNum = gear.getGearNumber();           
                    double grRatio = gear.getGearRatio();          

                    if (grNum == 1) 
                    {
                        if (g_arrFxm[xVx] == g_arrFxl[xVx] || g_arrFxm[xVx] == gear.dTractiveForce[xVx])
                        {
                            if (g_arrFxm[xVx] > 0) 
                            {

                                // Rotational inertia referred to the road: each inertia is scaled
                                // by the square of its ratio to the wheel, then divided by the
                                // radius squared. For example, 0.9 kg·m² in total over a 0.3 m
                                // radius adds 10 kg.
                                gear.dEquivalentMass[xVx] = ((trans2ndGearInertiaRear + transFinalGearInertiaRear +
                                                   g_igs2 * Helper.sq(g_ratf) + g_igs1 * Helper.sq(g_ratf * grRatio) + g_icr * Helper.sq(g_ratf * grRatio * g_primaryDriveRat))) /
                                                    (Helper.sq(g_SLRc));
                            }
                            else 
                            {
                                gear.dEquivalentMass[xVx] = 0;
                            }
                        }
                        else 
                        {
                            gear.dEquivalentMass[xVx] = 0;
                        }
                    }
                    else if (g_arrFxm[xVx] == gear.dTractiveForce[xVx] && g_arrFxm[xVx] > 0)    
                    {
                        gear.dEquivalentMass[xVx] = ((trans2ndGearInertiaRear + transFinalGearInertiaRear + 
                                                   g_igs2 * Helper.sq(g_ratf) + g_igs1 * Helper.sq(g_ratf * grRatio) + g_icr * Helper.sq(g_ratf * grRatio * g_primaryDriveRat))) / 
                                                   (Helper.sq(g_SLRc));
                    }
                    else 
                    {
                        gear.dEquivalentMass[xVx] = 0;
                    }
                }
                // Get traction available.
                double fxtf = 0;
                double fxtr = 0;
                // Traction limit of the driven axles: friction coefficient times axle load. The
                // static load split plus grade gives each axle's load, and the previous step's
                // acceleration moves load from front to rear. At zero speed there is no previous
                // step, so only the static load is used.
                if (g_arrVx[xVx] > 0)   
                {
                    if (g_DlId == DriveLineConfig.DriveLine_Awd || g_DlId == DriveLineConfig.DriveLine_Rwd)
                    {
                        // For example, 1000 kg with 60% at the front on flat ground gives a rear
                        // load of 3924 N. An acceleration of 5 m/s² with cg height 0.5 m and
                        // wheelbase 2.5 m adds 1000 N, so with friction 1.0 the limit is 4924 N.
                        fxtr = g_cf * (g_m * g / g_wb * (Math.Sin(rgRad) * g_cgz + Math.Cos(rgRad) * ((1 - g_mf / 100.0) * g_wb)) + 
                                        (g_m * g_arrAx[xVx - 1] * g_cgz) / g_wb); 
                    }

                    if (g_DlId == DriveLineConfig.DriveLine_Awd || g_DlId == DriveLineConfig.DriveLine_Fwd)
                    {
                        fxtf = g_cf * (g_m * g / g_wb * (Math.Sin(rgRad) * g_cgz + Math.Cos(rgRad) * ((g_mf / 100.0) * g_wb)) -
                                        (g_m * g_arrAx[xVx - 1] * g_cgz) / g_wb); 
                    }
                }
                else
                {
                    if (g_DlId == DriveLineConfig.DriveLine_Awd || g_DlId == DriveLineConfig.DriveLine_Rwd)
                    {
                        fxtr = g_cf * (g_m * g / g_wb * (Math.Sin(rgRad) * g_cgz + Math.Cos(rgRad) * ((1 - g_mf / 100.0) * g_wb))); 
                    }

                    if (g_DlId == DriveLineConfig.DriveLine_Awd || g_DlId == DriveLineConfig.DriveLine_Fwd)
                    {
                        fxtf = g_cf * (g_m * g / g_wb * (Math.Sin(rgRad) * g_cgz + Math.Cos(rgRad) * ((g_mf / 100.0) * g_wb))); 
                    }

                }
                // For all-wheel drive the two axle limits add; otherwise the undriven axle
                // contributes 0.
                g_arrFxt[xVx] = fxtr + fxtf;   


                double meqGr = g_arrGears[0].dEquivalentMass[xVx];       

                foreach (Gear gear in g_arrGears)                           
                {
                    if (gear.dEquivalentMass[xVx] > meqGr)             
                    {
                        meqGr = gear.dEquivalentMass[xVx];  
                    }
                }
                // Net force is the lesser of the drive force and the traction limit, minus
                // resistance, divided by mass plus the rotating equivalent mass. A negative result
                // is stored as 0.
                double ax = ((Helper.min(g_arrFxm[xVx], g_arrFxt[xVx]) - g_arrFxn[xVx]) / (g_m + meqGr));   
                if (ax > 0) 
                {
                    g_arrAx[xVx] = ax;    
                }
                else 
                {
                    g_arrAx[xVx] = 0.0;   
                }

                // The first step starts at rest, at time equal to the start delay.
                if (xVx == 0)                   
                {
                    g_arrVxa[0] = 0.0;          
                    g_arrT[0] = g_startDelay;   
                    g_arrS[0] = 0.0;            
                    g_arrConstPower[0] = 0.0;   
                }
                else
                {
                    if (g_arrAx[xVx] > 0)
                    {
                        g_arrVxa[xVx] = g_arrVx[xVx];
                        // Time step is the velocity change over the mean of this and the previous
                        // acceleration. For example, going from 10 to 10.2 m/s at a mean of 2 m/s²
                        // takes 0.1 s.
                        g_arrT[xVx] = (g_arrVxa[xVx] - g_arrVxa[xVx - 1]) / ((g_arrAx[xVx] + g_arrAx[xVx - 1]) / 2) + g_arrT[xVx - 1];
                        // The denominator equals twice the mean acceleration, so distance follows
                        // Δ(v²)/(2a). In the same example, (104.04 − 100) / 4 = 1.01 m.
                        g_arrS[xVx] = (Helper.sq(g_arrVxa[xVx]) - Helper.sq(g_arrVxa[xVx - 1])) / ((2 * (g_arrAx[xVx] + g_arrAx[xVx - 1]) / 2)) + g_arrS[xVx - 1];
                    }
                    else
                    {
                        // With no acceleration, the speed stays at its last value. The first
                        // MAX_VEL_STEPS such steps in the run (5 with the defaults) each add
                        // MAX_VEL_ACCURACY seconds (2 s) at that speed; after that, time and
                        // distance stay flat.
                        g_arrVxa[xVx] = g_arrVxa[xVx - 1];
                        if (iMaxVelSteps > 0)
                        {
                            g_arrT[xVx] = g_arrT[xVx - 1] + MAX_VEL_ACCURACY;
                            g_arrS[xVx] = (g_arrVxa[xVx] * (g_arrT[xVx] - g_arrT[xVx - 1])) + g_arrS[xVx - 1];
                            iMaxVelSteps = iMaxVelSteps - 1;
                        }
                        else
                        {
                            g_arrT[xVx] = g_arrT[xVx - 1];
                            g_arrS[xVx] = g_arrS[xVx - 1];
                        }
                    }

                    // Force that peak power would give at this speed after loss. Step 0 is left at
                    // 0 because its speed is 0.
                    g_arrConstPower[xVx] = (bhpMax / vx) * (1 - (g_DL / 100));   
                }
            }

            // First gear's change speed is 0. Every other gear gets the first grid velocity at
            // which it became the driving gear.
            for (int x = 0; x < g_arrGears.Length; x++)             
            {
                if (g_arrGears[x].getGearNumber() == 1)             
                {
                    g_arrGears[x].setOptimumChangeToVelocity(0.0);  
                }
                else
                {
                    calcGearChange(ref g_arrGears[x], g_arrVx, g_arrGearNum); 
                }
            }

            return true;
        }

        #endregion
        #region SyvaLio.Simulator Public Query and Extraction Methods

        /// <summary>
        /// Highest actual velocity, truncated to whole m/s; for example, 67.9 gives 67.
        /// </summary>
        public double extractMaximumVelocity_ms()
        {
            double dLargest = Helper.arrMax(g_arrVxa);   
            double dRetVal = Math.Truncate(dLargest);     

            return dRetVal;
        }
        /// <summary>
        /// Looks up the time at which the actual velocity reaches the given value, through
        /// Helper.calcMatchArray with an out-of-range message. A negative velocity returns -1
        /// without a lookup.
        /// </summary>
        public double extractTimeToVelocity_s(double dVelocity_ms)
        {
            if (Helper.isPositive(dVelocity_ms) || Helper.isZero(dVelocity_ms))
            {
                return Helper.calcMatchArray(dVelocity_ms, g_arrVxa, g_arrT, "Sim Error, Velocity out of range.");
            }
            else
            {
                return -1.0;
            }
        }
        /// <summary>
        /// Time of the last step, which stops growing once the zero-acceleration budget is used up.
        /// </summary>
        public double extractSimulationLength_s()
        {
            return g_arrT[g_arrT.Length - 1];                
        }
        /// <summary>
        /// Distance covered by the time the given actual velocity is reached; a negative velocity
        /// gives -1.
        /// </summary>
        public double extractDistanceToVelocity_m(double dVelocity_ms)
        {
            if (Helper.isPositive(dVelocity_ms) || Helper.isZero(dVelocity_ms))
            {
                return Helper.calcMatchArray(dVelocity_ms, g_arrVxa, g_arrS, "Sim Error, Velocity out of range.");
            }
            else
            {
                return -1.0;
            }
        }
        /// <summary>
        /// Time at which the given distance is reached; a negative distance gives -1.
        /// </summary>
        public double extractTimeToDistance_s(double dDistance_m)
        {
            if (Helper.isPositive(dDistance_m) || Helper.isZero(dDistance_m))
            {
                return Helper.calcMatchArray(dDistance_m, g_arrS, g_arrT, "Sim Error, Distance out of range.");
            }
            else
            {
                return -1.0;
            }
        }
        /// <summary>
        /// Actual velocity at the given distance; a negative distance gives -1.
        /// </summary>
        public double extractVelocityAtDistance_ms(double dDistance_m)
        {
            if (Helper.isPositive(dDistance_m) || Helper.isZero(dDistance_m))
            {
                return Helper.calcMatchArray(dDistance_m, g_arrS, g_arrVxa, "Sim Error, Distance out of range.");
            }
            else
            {
                return -1.0;
            }
        }
        /// <summary>
        /// Actual velocity at the given time, counted from the same origin as the start delay; a
        /// negative time gives -1.
        /// </summary>
        public double extractVelocityAtTime_ms(double dTime_s)
        {
            if (Helper.isPositive(dTime_s) || Helper.isZero(dTime_s))
            {
                return Helper.calcMatchArray(dTime_s, g_arrT, g_arrVxa, "Sim Error, Time out of range.");
            }
            else
            {
                return -1.0;
            }
        }
        /// <summary>
        /// Peak of the working power curve. After a run it is air-corrected and excludes the power
        /// adder; before any run it is the initEngine curve.
        /// </summary>
        public double extractMaximumPower_bhp()
        {
            return Helper.arrMax(g_arrEnginePower);
        }
        /// <summary>
        /// Finds the peak power and the table speed at the index Helper.elementExists reports for
        /// it. If it is not found, both outputs are -1.
        /// </summary>
        public void extractMaximumPower_bhp(out double dEnginePower_bhp, out double dEngineSpeed_rpm)
        {
            double max = Helper.arrMax(g_arrEnginePower);

            int index;
            if (Helper.elementExists(max, g_arrEnginePower, out index))
            {
                dEnginePower_bhp = max;
                dEngineSpeed_rpm = g_arrEngineSpeed[index];
            }
            else
            {
                dEnginePower_bhp = -1.0;
                dEngineSpeed_rpm = -1.0;
            }
        }
        /// <summary>
        /// The torque table is never air-corrected, so this is the raw peak from initEngine.
        /// </summary>
        public double extractMaximumTorque_Nm()
        {
            return Helper.arrMax(g_arrEngineTorque);
        }
        public void extractMaximumTorque_Nm(out double dEngineTorque_Nm, out double dEngineSpeed_rpm)
        {
            double max = Helper.arrMax(g_arrEngineTorque);

            int index;
            if (Helper.elementExists(max, g_arrEngineTorque, out index))
            {
                dEngineTorque_Nm = max;
                dEngineSpeed_rpm = g_arrEngineSpeed[index];
            }
            else
            {
                dEngineTorque_Nm = -1.0;
                dEngineSpeed_rpm = -1.0;
            }
        }
        /// <summary>
        /// Returns the internal array itself, not a copy; a caller that changes it changes the
        /// stored results. Like the other array getters, it is null before a run.
        /// </summary>
        public double[] extractVelocityData_ms()
        {
            return g_arrVxa;
        }
        public double[] extractEnginePowerPA_bhp()
        {
            return g_arrEnginePowerPA;
        }


        /// <summary>
        /// Returns the tractive force array of the gear with this number, or null if no gear has
        /// it.
        /// </summary>
        public double[] extractGearTractiveForce_N(int iGearNumber)
        {
            double[] dRetArr = null;

            foreach (Gear g in g_arrGears)
            {
                if (g.getGearNumber() == iGearNumber)
                {
                    dRetArr = g.getTractiveForceArray();
                    break;
                }
            }

            return dRetArr;
        }
        /// <summary>
        /// Returns the speed at which the gear first drove, as set at the end of mainLoop, or -1 if
        /// no gear has this number.
        /// </summary>
        public double extractGearOptimumChange_ms(int iGearNumber)
        {
            double dRetVal = -1.0;

            foreach (Gear g in g_arrGears)
            {
                if (g.getGearNumber() == iGearNumber)
                {
                    dRetVal = g.getOptimumChangeToVelocity();
                    break;
                }
            }

            return dRetVal;
        }

        public double[] extractConstantPower_N()
        {
            return g_arrConstPower;
        }
        public double[] extractTractiveForceSupplied_N()
        {
            return g_arrFxt;
        }
        public double[] extractRollingResistance_N()
        {
            return g_arrFxn;
        }
        public double[] extractLauchTractiveForce_N()
        {
            return g_arrFxl;
        }
        public double[] extractMaxTractiveForce_N()
        {
            return g_arrFxm;
        }
        public double[] extractReferenceVelocityData_ms()
        {
            return g_arrVx;
        }
        public double[] extractAccelerationData_mss()
        {
            return g_arrAx;
        }
        /// <summary>
        /// Converts gear numbers to doubles so they can go in result channels and the CSV. 0 marks
        /// steps where no gear drove. Returns null before a run.
        /// </summary>
        public double[] extractGearNumberData()
        {
            double[] dRetArr = null;

            if (g_arrGearNum != null)
            {
                dRetArr = new double[g_arrGearNum.Length];
                for (int i = 0; i < dRetArr.Length; i++)
                {
                    dRetArr[i] = g_arrGearNum[i];
                }
            }
            return dRetArr;
        }
        /// <summary>
        /// New arrays in miles per hour; the source arrays must already exist from a run.
        /// </summary>
        public double[] extractReferenceVelocityData_mph()          
        {
            double[] dRetArr = new double[g_arrVx.Length];
            for (int i = 0; i < dRetArr.Length; i++)                
            {
                dRetArr[i] = SI.metresSecondToMilesHour(g_arrVx[i]); 
            }
            return dRetArr;
        }
        public double[] extractVelocityData_mph()                   
        {
            double[] dRetArr = new double[g_arrVxa.Length];
            for (int i = 0; i < dRetArr.Length; i++)                
            {
                dRetArr[i] = SI.metresSecondToMilesHour(g_arrVxa[i]); 
            }

            return dRetArr;
        }
        public double[] extractTimeData_s()
        {
            return g_arrT;
        }
        /// <summary>
        /// Seconds divided by 3600.
        /// </summary>
        public double[] extractTimeData_hr()
        {
            double[] dRetArr = new double[g_arrT.Length];
            for (int i = 0; i < dRetArr.Length; i++)
            {
                dRetArr[i] = (g_arrT[i]) / 3600;
            }
            return dRetArr;
        }
        public double[] extractDistanceData_m()
        {
            return g_arrS;
        }
        public double[] extractDistanceData_miles()                
        {
            double[] dRetArr = new double[g_arrS.Length];
            for (int i = 0; i < dRetArr.Length; i++)
            {
                dRetArr[i] = SI.metresToMiles(g_arrS[i]);
            }
            return dRetArr;
        }
        public double[] extractGearShiftData_rpm()
        {
            return g_arrGearRpm;
        }

        #endregion
        #region SyvaLio.Simulator Private Methods: Internal

        /// <summary>
        /// Builds a velocity grid starting at 0 by repeated addition of the step. For example, a 10
        /// m/s limit with 0.5 m/s steps gives 21 entries: 0, 0.5, ..., 10.
        /// </summary>
        private double[] initVxArray(double dMaxVx_ms, double dStepVx_ms)
        {
            int size = (int)(dMaxVx_ms / dStepVx_ms) + 1;  
            double[] dArray = new double[size];             
            double v = 0.0;                                 

            for (int i = 0; i < dArray.Length; i++)         
            {
                dArray[i] = v;                              
                v = v + dStepVx_ms;                         
            }

            return dArray;
        }

        /// <summary>
        /// With defaults, a body 1.4 m high and 1.8 m wide gives a cg height of 0.525 m and a
        /// frontal area of 1.4 × 1.8 × 0.85 = 2.142 m².
        /// </summary>
        private void initVehicleProperties()
        {
            g_cgz = g_h * kcg; 
            g_frtArea = g_h * g_w * fa; 
        }

        /// <summary>
        /// Front-wheel drive uses the front radius and rear-wheel drive the rear. Any other
        /// configuration uses the mean; for example, 0.30 and 0.32 give 0.31.
        /// </summary>
        private double initSLRc(DriveLineConfig DLc, double dRwr_m, double dFwr_m)
        {
            double dRetVal;

            if (DLc == DriveLineConfig.DriveLine_Fwd)
            {
                dRetVal = dFwr_m;
            }
            else if (DLc == DriveLineConfig.DriveLine_Rwd)
            {
                dRetVal = dRwr_m;
            }
            else
            {
                dRetVal = (dRwr_m + dFwr_m) / 2;
            }

            return dRetVal;
        }

        /// <summary>
        /// Automatic gearboxes use the automatic loss and every other configuration uses the manual
        /// loss; the defaults are 15% and 10%.
        /// </summary>
        private double initDL(GearBoxConfig gbConf)
        {
            if (gbConf == GearBoxConfig.GearBox_Automatic)
            {
                return g_autoDLoss;
            }
            else
            {
                return g_manuDLoss;
            }
        }

        /// <summary>
        /// Each band includes its lower bound; for example, exactly 3.5 litres falls in the 3.5–5
        /// band. initEngine only allows a positive size, so one band always matches.
        /// </summary>
        private double initCrankShaftInertia(double dEngineSize_l)
        {
            double dRetVal = 0.0;

            if (dEngineSize_l < 2.0)            
            {
                dRetVal = g_icr_less2litre;
            }
            else if ((dEngineSize_l >= 2.0) && (dEngineSize_l < 3.5))   
            {
                dRetVal = g_icr_2_3p5litre;
            }
            else if ((dEngineSize_l >= 3.5) && (dEngineSize_l < 5.0))   
            {
                dRetVal = g_icr_3p5_5litre;
            }
            else if ((dEngineSize_l >= 5.0) && (dEngineSize_l < 6.5))   
            {
                dRetVal = g_icr_5_6p5litre;
            }
            else if ((dEngineSize_l >= 6.5) && (dEngineSize_l < 8.0))   
            {
                dRetVal = g_icr_6p5_8litre;
            }
            else if ((dEngineSize_l >= 8.0))    
            {
                dRetVal = g_icr_great8litre;
            }

            return dRetVal;
        }

        /// <summary>
        /// Uses the torque table, which is not air-corrected.
        /// </summary>
        private double calcTorqueAtLaunchRPM(double rpm)
        {
            return (Helper.calcMatchArray(rpm, g_arrEngineSpeed, g_arrEngineTorque, "Launch Engine Speed (RPM) out of range."));       
        }

        /// <summary>
        /// Uses the working power curve, so the result includes the air correction of the current
        /// run.
        /// </summary>
        private double calcBhpAtRPM(double rpm)
        {
            return (Helper.calcMatchArray(rpm, g_arrEngineSpeed, g_arrEnginePower, "Engine Speed (RPM) out of range."));   
        }

        /// <summary>
        /// Sets the gear's change speed to the first grid velocity at which the gear was chosen. If
        /// it never drove, the gear keeps whatever value it already had.
        /// </summary>
        private void calcGearChange(ref Gear g, double[] arrVx, int[] arrGearNum)
        {
            int gearToCheck = g.getGearNumber();    

            for (int xVx = 0; xVx < arrGearNum.Length; xVx++)   
            {
                if (gearToCheck == arrGearNum[xVx])
                {
                    g.setOptimumChangeToVelocity(arrVx[xVx]);   
                    return;
                }
            }
        }

        /// <summary>
        /// Returns, for each velocity step, the highest engine speed reported by any gear.
        /// </summary>
        private double[] calcGearShift(Gear[] arrGears, double[] arrVx)    
        {
            int iNumVelSteps = arrVx.Length;    
            double[] dRetArr;
            double[] dCarRPMs = new double[iNumVelSteps];   

            for (int xVx = 0; xVx < iNumVelSteps; xVx++)    
            {
                dCarRPMs[xVx] = 0.0;                        
                foreach (Gear g in arrGears)                
                {
                    dRetArr = g.getEngineSpeedArray();      
                    if (dRetArr[xVx] > dCarRPMs[xVx])       
                    {
                        dCarRPMs[xVx] = dRetArr[xVx];       
                    }
                }
            }

            return dCarRPMs;                                
        }

        /// <summary>
        /// The tyre type of the driven wheel selects the coefficient. For all-wheel drive, the
        /// higher tyre type index is used, with the front wheel's width if both types match. The
        /// width is converted from metres to millimetres.
        /// </summary>
        private double calcRollingResistance(Wheel FrtWheel, Wheel RrWheel, DriveLineConfig Dlc)
        {
            int lpIndex = -1;
            double lpWidth_mm = -1.0;
            if (Dlc == DriveLineConfig.DriveLine_Fwd)
            {
                lpIndex = (int)(FrtWheel.getTyreType());
                lpWidth_mm = FrtWheel.getTyreWidth_m();
            }
            else if (Dlc == DriveLineConfig.DriveLine_Rwd)
            {
                lpIndex = (int)(RrWheel.getTyreType());
                lpWidth_mm = RrWheel.getTyreWidth_m();
            }
            else if (Dlc == DriveLineConfig.DriveLine_Awd)
            {
                lpIndex = Helper.max((int)(FrtWheel.getTyreType()), (int)(RrWheel.getTyreType()));
                if (((int)(FrtWheel.getTyreType())) == lpIndex) lpWidth_mm = FrtWheel.getTyreWidth_m();
                else if (((int)(RrWheel.getTyreType())) == lpIndex) lpWidth_mm = RrWheel.getTyreWidth_m();
            }
            lpWidth_mm = lpWidth_mm * 1000;
            // Entries 0, 3 and 4 are fixed. Entries 1 and 2 follow the arctangent of the width in
            // millimetres minus 265, so they change smoothly with width and fastest near that
            // width. Tyre type values outside 0–4 would index past the array.
            double[] arrRetVal ={ 0.06, 
                                  (Math.Atan(lpWidth_mm - 265) + 3.01523197757418) * 0.0135950130973274,
                                  (Math.Atan(lpWidth_mm - 265) + 4.36990141677417) * 0.00689946914689358,
                                  0.02,
                                  0.02};

            return arrRetVal[lpIndex];
        }

        private double calcFriction(Wheel FrtWheel, Wheel RrWheel, DriveLineConfig Dlc, WeatherType wType)
        {
            int lpIndex = -1;
            double lpWidth_mm = -1.0;
            if (Dlc == DriveLineConfig.DriveLine_Fwd)
            {
                lpIndex = (int)(FrtWheel.getTyreType());
                lpWidth_mm = FrtWheel.getTyreWidth_m();
            }
            else if (Dlc == DriveLineConfig.DriveLine_Rwd)
            {
                lpIndex = (int)(RrWheel.getTyreType());
                lpWidth_mm = RrWheel.getTyreWidth_m();
            }
            else if (Dlc == DriveLineConfig.DriveLine_Awd)
            {
                lpIndex = Helper.max((int)(FrtWheel.getTyreType()), (int)(RrWheel.getTyreType()));
                if (((int)(FrtWheel.getTyreType())) == lpIndex)
                    lpWidth_mm = FrtWheel.getTyreWidth_m();
                else if (((int)(RrWheel.getTyreType())) == lpIndex) lpWidth_mm = RrWheel.getTyreWidth_m();
            }
            lpWidth_mm = lpWidth_mm * 1000;
            // Rows are indexed by weather type (three) and columns by tyre type (five), with tyre
            // selection done as for rolling resistance. The two width-dependent entries occur only
            // in the first row.
            double[,] arrRetVal ={{1.4, (Math.Atan(lpWidth_mm - 265) + 36.7781918575934) * 0.0339875327433183,
                                             (Math.Atan(lpWidth_mm - 265) + 45.604957903416) * 0.0237912729203227, 
                                             0.95, 0.85},
                                  {0.5, 0.95, 0.825, 0.825, 0.85},
                                  {1.2, 0.75, 0.75, 0.75, 0.8}};

            return arrRetVal[(int)(wType), lpIndex];
        }

        private void applyAirChanges(double airTemp_c, double airPressure_pa, ref double[] arr)
        {
            if (airTemp_c != nullAir)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    // Power scales with the square root of reference over actual absolute
                    // temperature. For example, a 20 °C reference at 30 °C gives
                    // sqrt(293.15/303.15) ≈ 0.983.
                    arr[i] = (Math.Sqrt(SI.celsiusToKelvin(g_pcf.AirTemperature_c) / SI.celsiusToKelvin(airTemp_c)) * arr[i]);
                }
            }

            if (airPressure_pa != nullAir)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    // Power scales in direct proportion to pressure; for example, 99000 Pa against
                    // a 101325 Pa reference gives about 0.977.
                    arr[i] = (airPressure_pa / g_pcf.AirPressure_pa) * arr[i];
                }
            }
        }

        private double calcAirDensity(double dAirTemp_c, double dAirPressure_pa, PowerCorrection pcs)
        {
            double retVal = -1.0;

            if (dAirPressure_pa == nullAir)
            {
                dAirPressure_pa = pcs.AirPressure_pa;
            }

            if (dAirTemp_c == nullAir)
            {
                dAirTemp_c = pcs.AirTemperature_c;
            }

            retVal = dAirPressure_pa / (SI.celsiusToKelvin(dAirTemp_c) * gasConstDry);
            // The returned density is 1.225 scaled by the pressure ratio and the inverse
            // temperature ratio, both taken against the reference. Values given as nullAir fall
            // back to the reference, so giving both as nullAir yields exactly 1.225.
            retVal = 1.225 * (dAirPressure_pa / pcs.AirPressure_pa) * (SI.celsiusToKelvin(pcs.AirTemperature_c) / SI.celsiusToKelvin(dAirTemp_c));
            return retVal;
        }

        /// <summary>
        /// Adds the increase of the first matching gear-and-rpm stage to the power, then converts
        /// the total to torque at this rpm.
        /// </summary>
        private double torquePlusPowerAdder(int gear, double rpm, double bhp)  
        {
            foreach (PAStage PAStageI in g_PowerAdder)
            {
                if (g_PAStageType == NitroType.GearAndRpm && rpm >= PAStageI.getKickinRpm() && gear >= PAStageI.getKickinGear())
                {
                    bhp = bhp + PAStageI.getIncreaseBhp();
                    break;
                }
            }

            return (SI.bhpToWatts(bhp) / (rpm * (Math.PI / 30)));
        }

        /// <summary>
        /// Writes 14 arrays whose positions must match the 14 header strings. The last entry holds
        /// just the friction and rolling resistance coefficients of the run.
        /// </summary>
        public void outputAllDataArrays(string strFileName)
        {
            string lpFileName = strFileName;
            double[][] dAllResult = { extractConstantPower_N(),
                                        extractDistanceData_m(),
                                        extractGearShiftData_rpm(),
                                        extractLauchTractiveForce_N(),
                                        extractMaxTractiveForce_N(),
                                        extractReferenceVelocityData_ms(),
                                        extractRollingResistance_N(),
                                        extractTimeData_s(),
                                        extractTractiveForceSupplied_N(),
                                        extractVelocityData_ms(),
                                        extractAccelerationData_mss(),
                                        extractGearNumberData(),
                                        extractEnginePowerPA_bhp(),
                                        new double[] {g_cf, g_cr}};

            string[] sResultInfo = {
                                    "Constant Power (N)",
                                    "Distance (m)",
                                    "Gear Shift RPMs",
                                    "Launch Tractive Force (N)",
                                    "Max Tractive Force (N)",
                                    "Reference Velocity (m/s)",
                                    "Total Resistance (N)",
                                    "Time (secs)",
                                    "Tractive Force Supplied (N)",
                                    "Actual Velocity (m/s)",
                                    "Acceleration (ms^2)",
                                    "Gear Number",
                                    "Engine Power (BHP)",
                                    "Cf & Cr"
                                    };

            Helper.WriteToFile(lpFileName, dAllResult, sResultInfo);
        }

        /// <summary>
        /// Wraps each result array in a named channel with units. The channels refer to the same
        /// arrays, not copies, and the gear list is a new list of the same Gear objects. The driven
        /// radius is added as a single-value extra channel.
        /// </summary>
        public ResultSet extractAllData(string strVehicleName)
        {
            ResultSet lpSet = new ResultSet();
            lpSet.VehicleName = strVehicleName;

            lpSet.Acceleration = new ResultChannel("Acceleration", "Acceleration of the vehicle.", "m/s/s", extractAccelerationData_mss());
            lpSet.ConstantPower = new ResultChannel("Constant Power", "", "N", extractConstantPower_N());
            lpSet.Distance = new ResultChannel("Distance", "Straight line distance travelled by the vehicle.", "m", extractDistanceData_m());
            lpSet.EnginePower = new ResultChannel("Engine Power", "Engine power output by the engine including power adders.", "BHP", extractEnginePowerPA_bhp());
            lpSet.GearNumber = new ResultChannel("Gear Number", "", "No Units", extractGearNumberData());
            lpSet.GearShiftProfile = new ResultChannel("Gear Shift Profile", "Speed of the engine as the vehicle shifts through the gears.", "RPM", extractGearShiftData_rpm());
            lpSet.LaunchTraction = new ResultChannel("Launch Traction", "Traction Availalbe as the vehicle starts from standing.", "N", extractLauchTractiveForce_N());
            lpSet.MaximumTraction = new ResultChannel("Maximum Traction", "Traction available from the vehicle.", "N", extractMaxTractiveForce_N());
            lpSet.ReferenceVelocity = new ResultChannel("Reference Velocity", "Constant acceleration velocity profile.", "m/s", extractReferenceVelocityData_ms());
            lpSet.Time = new ResultChannel("Time", "Time from the begining of the run.", "secs", extractTimeData_s());
            lpSet.TotalResistance = new ResultChannel("Total Resistance", "Sum of all resistance felt by the vehicle.", "N", extractRollingResistance_N());
            lpSet.TractionSupplied = new ResultChannel("Traction Supplied", "Traction supplied by the tyres.", "N", extractTractiveForceSupplied_N());
            lpSet.Velocity = new ResultChannel("Velocity", "Actual Velocity of the vehicle.", "m/s", extractVelocityData_ms());
            
            lpSet.GearChannels = new List<Gear>(g_arrGears);
            lpSet.ExtraChannels.Add(new ResultChannel("SLR", "Static Laden Radius.", "m", new double[] {g_SLRc}));

            return lpSet;
        }

        /// <summary>
        /// Distance at constant speed; a non-positive speed or time returns -1.
        /// </summary>
        public static double DistanceTravelled(double velocity, double time)
        {
            if (Helper.isPositive(velocity) && Helper.isPositive(time))
            {
                return velocity * time;
            }
            else
            {
                return -1.0;
            }
        }
        /// <summary>
        /// Power in watts divided by angular speed (rpm × π/30); a non-positive input returns -1.
        /// </summary>
        public static double CalcTorque(double rpm, double power)
        {
            if (Helper.isPositive(rpm) && Helper.isPositive(power))
            {
                return SI.bhpToWatts(power) / (rpm * (Math.PI / 30));
            }
            else
            {
                return -1.0;
            }
        }
        /// <summary>
        /// Inverse of CalcTorque: torque times angular speed, in watts, converted to bhp; a
        /// non-positive input returns -1.
        /// </summary>
        public static double CalcPower(double rpm, double torque)
        {
            if (Helper.isPositive(rpm) && Helper.isPositive(torque))
            {
                return SI.WattsToBhp(torque * rpm * (Math.PI / 30));
            }
            else
            {
                return -1.0;
            }
        }
    }
    #endregion
}
