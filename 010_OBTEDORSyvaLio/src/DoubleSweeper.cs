/*
 * Runs a two-parameter grid sweep over a vehicle simulation and records the acceleration results
 * for every grid point. A caller constructs DoubleSweeper with a vehicle, an environment and two
 * parameters from SweepParameterList, sets the min and max for each, then calls RunSweep. sweep
 * first saves the vehicle's current values of both parameters. It then walks every pair of evenly
 * spaced steps, writing each pair into the shared vehicle and into a fresh Sweep record, running
 * the simulation and storing the extracted figures, and finally restores the saved values. The
 * Sweeps list is the state shared with PrintResults, the extract* array methods and the
 * extractOptimum* methods, which throw until a run has put at least one record in it.
 */
using OBTEDOR.SyvaLio.Car;

namespace OBTEDOR.SyvaLio
{
	/// <summary>
	/// Each member except Unknown maps to one vehicle property that the switch statements below
	/// read, write, restore or name; adding a member means adding a case to every one of those
	/// switches, or it is silently skipped.
	/// </summary>
	public enum SweepParameterList 
	{ 
		Height, 
		Width, 
		Drag_Coefficient, 
		Mass, 
		Front_Axle_Weight_Distribution, 
		Wheelbase, 
		Final_Drive_Ratio, 
		Gear_Ratio_1, 
		Gear_Ratio_2, 
		Gear_Ratio_3, 
		/// <summary>
		/// Unknown marks an unset parameter: the constructor and sweep reject it, the name helpers
		/// return null for it and the value helpers return -1.0.
		/// </summary>
		Unknown
	};
	
	/// <summary>
	/// The instance mutates the vehicle it was given while a sweep runs, so the vehicle holds
	/// grid-point values between the first setParameter call and the final resetVehicle.
	/// </summary>
	public class DoubleSweeper
	{
		/// <summary>
		/// Set once by the constructor and never replaced; the same object is modified and
		/// re-simulated for every grid point.
		/// </summary>
		private Vehicle vehicle;
		private Environment env;
		/// <summary>
		/// Both parameters start as Unknown but the constructor overwrites them with validated
		/// values, and no setter exists, so they stay fixed for the life of the instance.
		/// </summary>
		private SweepParameterList parameter1 = SweepParameterList.Unknown;
		private SweepParameterList parameter2 = SweepParameterList.Unknown;
		/// <summary>
		/// The four bounds default to 0.0, so a sweep run without setting them fails the
		/// min-less-than-max check in sweep.
		/// </summary>
		private double parameter1Min;
		private double parameter1Max;
		private double parameter2Min;
		private double parameter2Max;
		/// <summary>
		/// Vehicle values captured by copyParameter1 and copyParameter2 before the grid is walked;
		/// resetVehicle writes them back after a normal finish or a simulation failure.
		/// </summary>
		private double parameter1_start;
		private double parameter2_start;
		/// <summary>
		/// Number of steps per parameter axis, so one run produces noRuns * noRuns results, 25 with
		/// the value 5; it must be at least 2, because the step interval divides by noRuns - 1.
		/// </summary>
		private int noRuns = 5;
		
		/// <summary>
		/// Holds one Sweep per grid point in run order; sweep clears and refills this same list, so
		/// references obtained through Sweeps see the new results after each run.
		/// </summary>
		private System.Collections.ArrayList sweeps = new System.Collections.ArrayList();
		
		/// <summary>
		/// The min and max properties can be set in any order and at any time; they are only
		/// checked when sweep starts.
		/// </summary>
		public double Parameter1MinValue
		{
			get {return parameter1Min;}
			set {parameter1Min = value;}
		}
		
		public double Parameter2MinValue
		{
			get {return parameter2Min;}
			set {parameter2Min = value;}
		}
		
		public double Parameter1MaxValue
		{
			get {return parameter1Max;}
			set {parameter1Max = value;}
		}
		
		public double Parameter2MaxValue
		{
			get {return parameter2Max;}
			set {parameter2Max = value;}
		}
		
		/// <summary>
		/// Read-only because the choice of parameter is fixed at construction.
		/// </summary>
		public SweepParameterList Parameter1
		{
			get {return parameter1;}
		}
		
		public SweepParameterList Parameter2
		{
			get {return parameter2;}
		}
		
		/// <summary>
		/// Returns the live list rather than a copy, so callers can read the Sweep records directly
		/// but also change what PrintResults and the extract methods see.
		/// </summary>
		public System.Collections.ArrayList Sweeps
		{
			get {return sweeps;}
		}
		
		public Vehicle Vehicle
		{
			get {return vehicle;}
		}
		
		public Environment Environment
		{
			get {return env;}
		}
        
		/// <summary>
		/// Computed on each read from the current parameter by the switch in getParameter1Name.
		/// </summary>
		public string Parameter1Name
		{
			get {return getParameter1Name();}
		}
		
		public string Parameter2Name
		{
			get {return getParameter2Name();}
		}

		/// <summary>
		/// Rejects a null vehicle or environment and an Unknown parameter with VRException before
		/// storing anything, so a constructed instance never holds those values; equal parameters
		/// are not rejected here but by sweep.
		/// </summary>
		public DoubleSweeper (Vehicle vehicle, Environment env,
								SweepParameterList p1, SweepParameterList p2)
		{
			if (vehicle == null)
			{
				throw new VRException(
					"Vehicle instance cannot be null.");
			}
			
			if (env == null)
			{
				throw new VRException(
					"Environment instance cannot be null.");
			}
			
			if (p1 == SweepParameterList.Unknown)
			{
				throw new VRException(
					"Parameter 1 must be set to a valid sweep parameter.");
			}
			
			if (p2 == SweepParameterList.Unknown)
			{
				throw new VRException(
					"Parameter 2 must be set to a valid sweep parameter.");
			}
			
			this.vehicle = vehicle;
			this.env = env;
			parameter1 = p1;
			parameter2 = p2;
		}
		
		/// <summary>
		/// Public entry point; all checks, the grid walk and the restore happen inside sweep.
		/// </summary>
		public void RunSweep()
		{
			sweep();
		}
		
		/// <summary>
		/// All checks run before the vehicle or the results list is touched, so a rejected call
		/// leaves both as they were, including results from an earlier run.
		/// </summary>
		private void sweep()
		{
			// some quality assurance
			
			if (this.Parameter1 == SweepParameterList.Unknown)
			{
				throw new VRException("Parameter 1 has not been set.  Sweep cancelled.");
			}
			
			if (this.Parameter2 == SweepParameterList.Unknown)
			{
				throw new VRException("Parameter 2 has not been set.  Sweep cancelled.");
			}
			
			// Two equal parameters would write the same vehicle property twice per grid point,
			// with the second value overwriting the first.
			if (this.Parameter1 == this.Parameter2)
			{
				throw new VRException("The sweep parameters cannot be the same.");
			}
			
			// A min equal to the max is rejected too, which also prevents a zero-width axis.
			if (this.Parameter1MinValue >= this.Parameter1MaxValue)
			{
				throw new VRException(
					"The minimum parameter value must be less than the maximum parameter value.");
			}
			
			if (this.Parameter2MinValue >= this.Parameter2MaxValue)
			{
				throw new VRException(
					"The minimum parameter value must be less than the maximum parameter value.");
			}
			
			if (this.Vehicle == null)
			{
				throw new VRException("A vehicle instance has not been set.  Sweep cancelled.");
			}
			
			if (this.Environment == null)
			{
				throw new VRException("The environment has not been set.  Sweep cancelled.");
			}
			
			// The starting values must be captured before the first setParameter call changes the
			// vehicle, or resetVehicle would restore a swept value instead of the original.
			copyParameter1();
			copyParameter2();
			
			// do the sweeping
			double[] parameter1Steps = this.calcParameter1Steps();
			double[] parameter2Steps = this.calcParameter2Steps();
			
			// Cleared only after validation succeeds, so the list then holds nothing but this
			// run's records.
			this.Sweeps.Clear();
			
			Sweep sweep = null;
			
			double to60mi_s = 0.0;
			double to60feet_s = 0.0;
			double toQuarterMile_s = 0.0;
			double et_mph = 0.0;
			double phf = 0.0;
			
			// Parameter 1 is the outer loop, so the record for step i of parameter 1 and step j of
			// parameter 2 sits at index i * noRuns + j; for noRuns 5, i = 2 and j = 3 give index
			// 13.
			for (int i=0; i<parameter1Steps.Length; i++)
			{
				for (int j=0; j<parameter2Steps.Length; j++)
				{
					// A new Sweep is created for every grid point because each one is added to the
					// list and must keep its own values.
					sweep = new Sweep();
					this.setParameter1(sweep,      this.Vehicle, parameter1Steps[i]);
					this.setParameter2(sweep,      this.Vehicle, parameter2Steps[j]);
					
					// The simulation runs on the vehicle as just modified, so each result reflects
					// both parameters of this grid point plus all the vehicle's other settings.
					try
					{
						this.Vehicle.runSim(this.Environment);
					}
					catch (System.Exception ex)
					{
						// The vehicle is restored before the VRException is raised so that a
						// failed run does not leave it holding a grid-point value; records already
						// added for earlier grid points stay in Sweeps.
						this.resetVehicle();
						throw new VRException(
							"Error running simulation: "
							+ ex.Message);
					}
					
					// Each figure is extracted in its own try block, so one failed extraction sets
					// only that figure to -1.0 and the rest are still recorded.
					try 
					{
						to60mi_s = 
							this.Vehicle.
							sim.
							extractTimeToVelocity_s((Simulator.SI.
													 milesHourToMetresSecond(60.0)));
					} 
					catch (System.Exception)
					{
						// -1.0 marks a failed extraction; minValue ignores negative values, and
						// maxValue picks it only when every value is -1.0.
						to60mi_s = -1.0;
					}
					
					try
					{
						to60feet_s = 
							this.Vehicle.
							sim.
						extractTimeToDistance_s((Simulator.SI.feetToMetres(60.0)));
					}
					catch (System.Exception)
					{
						to60feet_s = -1.0;
					}
					
					try
					{
						toQuarterMile_s = 
							this.Vehicle.
							sim.
							extractTimeToDistance_s(
								Simulator.SI.milesToMetres(0.25));
					}
					catch (System.Exception)
					{
						toQuarterMile_s = -1.0;
					}
					
					// Despite the variable names, this reads the speed reached at a quarter mile,
					// converts it from metres per second to miles per hour and stores it in
					// et_mph.
					try
					{
						phf = 
							this.Vehicle.
							sim.
							extractVelocityAtDistance_ms(
							Simulator.SI.milesToMetres(0.25));
						et_mph = Simulator.SI.metresSecondToMilesHour(phf);
					}
					catch (System.Exception)
					{
						et_mph = -1;
					}
					
					// The four figures are written into the record after all extractions, so each
					// holds either its measured value or -1.0.
					sweep.zeroTo60mph_s = to60mi_s;
					sweep.zeroTo60ft_s    = to60feet_s;
					sweep.zeroToQuarterMile_s = toQuarterMile_s;
					sweep.et_mph = et_mph;
					
					this.Sweeps.Add(sweep);
				}
			}
			
			// Runs only after the whole grid has been simulated, returning both swept properties
			// to the values captured before the loop.
			resetVehicle();
		}
		
		/// <summary>
		/// Writes back the values saved by copyParameter1 and copyParameter2 to the same
		/// properties, covering both the normal finish of sweep and the simulation-failure path.
		/// </summary>
		private void resetVehicle()
		{
			switch (this.Parameter1)
			{
				case (SweepParameterList.Height):
					this.vehicle.Chassis.Height = parameter1_start;
					break;
				case (SweepParameterList.Width):
					this.vehicle.Chassis.Width = parameter1_start;
					break;
				case (SweepParameterList.Drag_Coefficient):
					this.vehicle.Chassis.DragCoefficient = parameter1_start;
					break;
				case (SweepParameterList.Mass):
					this.vehicle.Chassis.Mass = parameter1_start;
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					this.vehicle.Chassis.FrontAxleWeightDist = parameter1_start;
					break;
				case (SweepParameterList.Wheelbase):
					this.vehicle.Chassis.Wheelbase = parameter1_start;
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					this.vehicle.GearBox.FinalDriveRatio = parameter1_start;
					break;
				case (SweepParameterList.Gear_Ratio_1):
					this.vehicle.GearBox.setGearRatio(1, parameter1_start);
					break;
				case (SweepParameterList.Gear_Ratio_2):
					this.vehicle.GearBox.setGearRatio(2, parameter1_start);
					break;
				case (SweepParameterList.Gear_Ratio_3):
					this.vehicle.GearBox.setGearRatio(3, parameter1_start);
					break;
			}
			
			switch (this.Parameter2)
			{
				case (SweepParameterList.Height):
					this.vehicle.Chassis.Height = parameter2_start;
					break;
				case (SweepParameterList.Width):
					this.vehicle.Chassis.Width = parameter2_start;
					break;
				case (SweepParameterList.Drag_Coefficient):
					this.vehicle.Chassis.DragCoefficient = parameter2_start;
					break;
				case (SweepParameterList.Mass):
					this.vehicle.Chassis.Mass = parameter2_start;
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					this.vehicle.Chassis.FrontAxleWeightDist = parameter2_start;
					break;
				case (SweepParameterList.Wheelbase):
					this.vehicle.Chassis.Wheelbase = parameter2_start;
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					this.vehicle.GearBox.FinalDriveRatio = parameter2_start;
					break;
				case (SweepParameterList.Gear_Ratio_1):
					this.vehicle.GearBox.setGearRatio(1, parameter2_start);
					break;
				case (SweepParameterList.Gear_Ratio_2):
					this.vehicle.GearBox.setGearRatio(2, parameter2_start);
					break;
				case (SweepParameterList.Gear_Ratio_3):
					this.vehicle.GearBox.setGearRatio(3, parameter2_start);
					break;
			}
		}
		
		/// <summary>
		/// Builds noRuns evenly spaced values from parameter2Min up to parameter2Max by starting at
		/// the minimum and adding the interval after each element.
		/// </summary>
		private double[] calcParameter2Steps()
		{
			double[] steps = new double[noRuns];
			double current = this.parameter2Min;
			double diff    = this.parameter2Max - this.parameter2Min;
			// The divisor is noRuns - 1 so that the last of the noRuns values lands on the
			// maximum; for min 0.3, max 0.5 and noRuns 5 the interval is 0.05.
			double interval = diff/(noRuns-1);
			
			for (int i=0; i<steps.Length; i++)
			{
				steps[i] = current;
				current += interval;
			}
			
			return steps;
		}
		
		/// <summary>
		/// Same stepping as calcParameter2Steps, applied to parameter1's min and max; for min 2.0,
		/// max 4.0 and noRuns 5 it gives 2.0, 2.5, 3.0, 3.5, 4.0.
		/// </summary>
		private double[] calcParameter1Steps()
		{
			double[] steps = new double[noRuns];
			double current = this.parameter1Min;
			double diff    = this.parameter1Max - this.parameter1Min;
			double interval = diff/(noRuns-1);
			
			for (int i=0; i<steps.Length; i++)
			{
				steps[i] = current;
				current += interval;
			}
			
			return steps;
		}
		
		/// <summary>
		/// Writes one step value both into the Sweep record's matching field and into the vehicle,
		/// so the record shows exactly what was simulated; the gear cases pass gear numbers 1, 2
		/// and 3 to setGearRatio.
		/// </summary>
		private void setParameter1(Sweep sweep, Vehicle vehicle, double value)
		{
			switch (this.Parameter1)
			{
				case (SweepParameterList.Height):
					sweep.height = value;
					vehicle.Chassis.Height = value;
					break;
				case (SweepParameterList.Width):
					sweep.width = value;
					vehicle.Chassis.Width = value;
					break;
				case (SweepParameterList.Drag_Coefficient):
					sweep.drag_coefficient = value;
					vehicle.Chassis.DragCoefficient = value;
					break;
				case (SweepParameterList.Mass):
					sweep.mass = value;
					vehicle.Chassis.Mass = value;
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					// Values above 100.0 are stored and applied as 100.0, for example a step of
					// 105.0 becomes 100.0; values below the range are passed through unchanged.
					if (value > 100.0)
					{
						sweep.front_axle_weight_dist = 100.0;
						vehicle.Chassis.FrontAxleWeightDist = 100.0;
					}
					else
					{
						sweep.front_axle_weight_dist = value;
						vehicle.Chassis.FrontAxleWeightDist = value;
					}
					break;
				case (SweepParameterList.Wheelbase):
					sweep.wheelbase = value;
					vehicle.Chassis.Wheelbase = value;
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					sweep.final_drive_ratio = value;
					vehicle.GearBox.FinalDriveRatio = value;
					break;
				case (SweepParameterList.Gear_Ratio_1):
					sweep.gearRatio1 = value;
					vehicle.GearBox.setGearRatio(1, value);
					break;
				case (SweepParameterList.Gear_Ratio_2):
					sweep.gearRatio2 = value;
					vehicle.GearBox.setGearRatio(2, value);
					break;
				case (SweepParameterList.Gear_Ratio_3):
					sweep.gearRatio3 = value;
					vehicle.GearBox.setGearRatio(3, value);
					break;
			}
		}
		
		/// <summary>
		/// Same mapping as setParameter1 but driven by Parameter2; because only one field per
		/// parameter is set, each Sweep record holds meaningful values in just the two swept
		/// fields.
		/// </summary>
		private void setParameter2(Sweep sweep, Vehicle vehicle, double value)
		{
			switch (this.Parameter2)
			{
				case (SweepParameterList.Height):
					sweep.height = value;
					vehicle.Chassis.Height = value;
					break;
				case (SweepParameterList.Width):
					sweep.width = value;
					vehicle.Chassis.Width = value;
					break;
				case (SweepParameterList.Drag_Coefficient):
					sweep.drag_coefficient = value;
					vehicle.Chassis.DragCoefficient = value;
					break;
				case (SweepParameterList.Mass):
					sweep.mass = value;
					vehicle.Chassis.Mass = value;
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					if (value > 100.0)
					{
						sweep.front_axle_weight_dist = 100.0;
						vehicle.Chassis.FrontAxleWeightDist = 100.0;
					}
					else
					{
						sweep.front_axle_weight_dist = value;
						vehicle.Chassis.FrontAxleWeightDist = value;
					}
					break;
				case (SweepParameterList.Wheelbase):
					sweep.wheelbase = value;
					vehicle.Chassis.Wheelbase = value;
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					sweep.final_drive_ratio = value;
					vehicle.GearBox.FinalDriveRatio = value;
					break;
				case (SweepParameterList.Gear_Ratio_1):
					sweep.gearRatio1 = value;
					vehicle.GearBox.setGearRatio(1, value);
					break;
				case (SweepParameterList.Gear_Ratio_2):
					sweep.gearRatio2 = value;
					vehicle.GearBox.setGearRatio(2, value);
					break;
				case (SweepParameterList.Gear_Ratio_3):
					sweep.gearRatio3 = value;
					vehicle.GearBox.setGearRatio(3, value);
					break;
			}
		}
		
		/// <summary>
		/// Reads the vehicle's current value of parameter 2 into parameter2_start through the
		/// getter matching each case of resetVehicle, so a save followed by a restore writes back
		/// the same property.
		/// </summary>
		private void copyParameter2()
		{
			switch (this.Parameter2)
			{
				case (SweepParameterList.Height):
					this.parameter2_start = this.vehicle.Chassis.Height;
					break;
				case (SweepParameterList.Width):
					this.parameter2_start = this.vehicle.Chassis.Width;
					break;
				case (SweepParameterList.Drag_Coefficient):
					this.parameter2_start = this.vehicle.Chassis.DragCoefficient;
					break;
				case (SweepParameterList.Mass):
					this.parameter2_start = this.vehicle.Chassis.Mass;
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					this.parameter2_start = this.vehicle.Chassis.FrontAxleWeightDist;
					break;
				case (SweepParameterList.Wheelbase):
					this.parameter2_start = this.vehicle.Chassis.Wheelbase;
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					this.parameter2_start = this.vehicle.GearBox.FinalDriveRatio;
					break;
				case (SweepParameterList.Gear_Ratio_1):
					this.parameter2_start = this.vehicle.GearBox.getGearRatio(1);
					break;
				case (SweepParameterList.Gear_Ratio_2):
					this.parameter2_start = this.vehicle.GearBox.getGearRatio(2);
					break;
				case (SweepParameterList.Gear_Ratio_3):
					this.parameter2_start = this.vehicle.GearBox.getGearRatio(3);
					break;
			}
		}
		
		/// <summary>
		/// Same capture as copyParameter2 for parameter 1; it must run before setParameter1 first
		/// changes the vehicle.
		/// </summary>
		private void copyParameter1()
		{
			switch (this.Parameter1)
			{
				case (SweepParameterList.Height):
					this.parameter1_start = this.vehicle.Chassis.Height;
					break;
				case (SweepParameterList.Width):
					this.parameter1_start = this.vehicle.Chassis.Width;
					break;
				case (SweepParameterList.Drag_Coefficient):
					this.parameter1_start = this.vehicle.Chassis.DragCoefficient;
					break;
				case (SweepParameterList.Mass):
					this.parameter1_start = this.vehicle.Chassis.Mass;
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					this.parameter1_start = this.vehicle.Chassis.FrontAxleWeightDist;
					break;
				case (SweepParameterList.Wheelbase):
					this.parameter1_start = this.vehicle.Chassis.Wheelbase;
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					this.parameter1_start = this.vehicle.GearBox.FinalDriveRatio;
					break;
				case (SweepParameterList.Gear_Ratio_1):
					this.parameter1_start = this.vehicle.GearBox.getGearRatio(1);
					break;
				case (SweepParameterList.Gear_Ratio_2):
					this.parameter1_start = this.vehicle.GearBox.getGearRatio(2);
					break;
				case (SweepParameterList.Gear_Ratio_3):
					this.parameter1_start = this.vehicle.GearBox.getGearRatio(3);
					break;
			}
		}
		
		/// <summary>
		/// Prints a tab-separated table to the console, one row per Sweep record in list order,
		/// after checking that the list holds at least one record.
		/// </summary>
		public void PrintResults()
		{
			if (this.Sweeps == null)
			{
				throw new System.Exception("A sweep must be run before the results can be displayed.");
			}
			else
			{
				if (this.Sweeps.Count < 1)
				{
					throw new System.Exception("A sweep must be run before the results can be displayed.");
				}
			}
			
			Sweep sweep;
			
			double to60mi_s = 0.0;
			double to60feet_s = 0.0;
			double toQuarterMile_s = 0.0;
			double et_mph = 0.0;
			double param1 = 0.0;
			double param2 = 0.0;
			
			System.Console.Out.WriteLine("Double Sweep Results Summary");
			System.Console.Out.WriteLine("Vehicle: {0}\n", this.Vehicle.Description);
			System.Console.Out.WriteLine("Parameter 1: {0}", this.Parameter1Name);
			System.Console.Out.WriteLine("Parameter 2: {0}", this.Parameter2Name);
			System.Console.Out.WriteLine();
			
			// Column order matches the WriteLine below: the two parameter values, time to 60 mph,
			// time to 60 ft, time to a quarter mile, and the quarter-mile speed in mph.
			System.Console.Out.WriteLine("Param1\tParam2\t0-60mph\t0-60ft\t0-1/4mi\tET");
			
			for (int i=0; i<Sweeps.Count; i++)
			{
				sweep         = (Sweep)this.Sweeps[i];
				to60mi_s      = sweep.zeroTo60mph_s;
				to60feet_s      = sweep.zeroTo60ft_s;
				toQuarterMile_s = sweep.zeroToQuarterMile_s;
				et_mph        = sweep.et_mph;
				
				param1 = this.getParameter1Value(sweep);
				param2 = this.getParameter2Value(sweep);
				
				// Every value is printed with two decimals, so a failed extraction shows as -1.00.
				System.Console.Out.WriteLine("{0:F2}\t{1:F2}\t{2:F2}\t{3:F2}\t{4:F2}\t{5:F2}",
				                             param1, param2,
							                 to60mi_s,
				                             to60feet_s,
				                             toQuarterMile_s,
				                             et_mph);
			}
		}
		
		/// <summary>
		/// Maps Parameter1 to a display label; it returns null for Unknown because no case matches.
		/// </summary>
		private string getParameter1Name()
		{
			string name = null;
			switch (Parameter1)
			{
				case (SweepParameterList.Height):
					name = "Height";
					break;
				case (SweepParameterList.Width):
					name = "Width";
					break;
				case (SweepParameterList.Drag_Coefficient):
					name = "Drag Coefficient";
					break;
				case (SweepParameterList.Mass):
					name = "Mass";
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					name = "Front Axle Weight Distribution";
					break;
				case (SweepParameterList.Wheelbase):
					name = "Wheelbase";
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					name = "Final Drive Ratio";
					break;
				case (SweepParameterList.Gear_Ratio_1):
					name = "Gear Ratio 1";
					break;
				case (SweepParameterList.Gear_Ratio_2):
					name = "Gear Ratio 2";
					break;
				case (SweepParameterList.Gear_Ratio_3):
					name = "Gear Ratio 3";
					break;
			}
			
			return name;
		}
		
		/// <summary>
		/// Same mapping as getParameter1Name for Parameter2, used by the Parameter2Name property
		/// and the PrintResults header.
		/// </summary>
		private string getParameter2Name()
		{
			string name = null;
			switch (Parameter2)
			{
				case (SweepParameterList.Height):
					name = "Height";
					break;
				case (SweepParameterList.Width):
					name = "Width";
					break;
				case (SweepParameterList.Drag_Coefficient):
					name = "Drag Coefficient";
					break;
				case (SweepParameterList.Mass):
					name = "Mass";
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					name = "Front Axle Weight Distribution";
					break;
				case (SweepParameterList.Wheelbase):
					name = "Wheelbase";
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					name = "Final Drive Ratio";
					break;
				case (SweepParameterList.Gear_Ratio_1):
					name = "Gear Ratio 1";
					break;
				case (SweepParameterList.Gear_Ratio_2):
					name = "Gear Ratio 2";
					break;
				case (SweepParameterList.Gear_Ratio_3):
					name = "Gear Ratio 3";
					break;
			}
			
			return name;
		}
		
		/// <summary>
		/// Reads back from a Sweep record the field that setParameter1 wrote for Parameter1, so
		/// PrintResults shows the swept value of that row.
		/// </summary>
		private double getParameter1Value(Sweep sweep)
		{
			// Stays -1.0 only when Parameter1 matches no case, which the constructor prevents.
			double value = -1.0;
			
			switch (Parameter1)
			{
				case (SweepParameterList.Height):
					value = sweep.height;
					break;
				case (SweepParameterList.Width):
					value = sweep.width;
					break;
				case (SweepParameterList.Drag_Coefficient):
					value = sweep.drag_coefficient;
					break;
				case (SweepParameterList.Mass):
					value = sweep.mass;
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					value = sweep.front_axle_weight_dist;
					break;
				case (SweepParameterList.Wheelbase):
					value = sweep.wheelbase;
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					value = sweep.final_drive_ratio;
					break;
				case (SweepParameterList.Gear_Ratio_1):
					value = sweep.gearRatio1;
					break;
				case (SweepParameterList.Gear_Ratio_2):
					value = sweep.gearRatio2;
					break;
				case (SweepParameterList.Gear_Ratio_3):
					value = sweep.gearRatio3;
					break;
			}
			
			return value;
		}
		
		/// <summary>
		/// Reads back the field setParameter2 wrote for Parameter2; it returns -1.0 when no case
		/// matches.
		/// </summary>
		private double getParameter2Value(Sweep sweep)
		{
			double value = -1.0;
			
			switch (Parameter2)
			{
				case (SweepParameterList.Height):
					value = sweep.height;
					break;
				case (SweepParameterList.Width):
					value = sweep.width;
					break;
				case (SweepParameterList.Drag_Coefficient):
					value = sweep.drag_coefficient;
					break;
				case (SweepParameterList.Mass):
					value = sweep.mass;
					break;
				case (SweepParameterList.Front_Axle_Weight_Distribution):
					value = sweep.front_axle_weight_dist;
					break;
				case (SweepParameterList.Wheelbase):
					value = sweep.wheelbase;
					break;
				case (SweepParameterList.Final_Drive_Ratio):
					value = sweep.final_drive_ratio;
					break;
				case (SweepParameterList.Gear_Ratio_1):
					value = sweep.gearRatio1;
					break;
				case (SweepParameterList.Gear_Ratio_2):
					value = sweep.gearRatio2;
					break;
				case (SweepParameterList.Gear_Ratio_3):
					value = sweep.gearRatio3;
					break;
			}
			
			return value;
		}
		
		/// <summary>
		/// Finds the highest quarter-mile speed over all records and returns it with the parameter
		/// values of the record that produced it; the outputs p1 and p2 stay -1.0 only if no record
		/// matches.
		/// </summary>
		public void extractOptimumET(
			out double optimumET_mph, 
			out double p1, 
		    out double p2
		)
		{
			if (this.Sweeps == null)
			{
				throw new System.Exception("A sweep must be run before the results can be retreived.");
			}
			else
			{
				if (this.Sweeps.Count < 1)
				{
					throw new System.Exception("A sweep must be run before the results can be retreived.");
				}
			}
			
			// extractET_mph applies the same non-empty check, and it returns values in list order.
			double[] etValues = this.extractET_mph();
			// The maximum is one of the stored values, so the exact equality test below always
			// finds at least one matching record.
			optimumET_mph     = this.maxValue(etValues);
			// Both out parameters are given a value before the loop because C# requires every out
			// parameter to be assigned on every path.
			p1                = -1.0;
			p2                = -1.0;
			
			Sweep sweep       = null;
			
			for (int i=0; i<Sweeps.Count; i++)
			{
				sweep = (Sweep)this.Sweeps[i];
				
				// The loop does not stop at the first match, so when several records share the
				// optimum the last one in list order, the highest parameter 1 step and then the
				// highest parameter 2 step, supplies p1 and p2.
				if (sweep.et_mph == optimumET_mph)
				{
					switch (this.Parameter1)
					{
						case (SweepParameterList.Height):
							p1 = sweep.height;
							break;
						case (SweepParameterList.Width):
							p1 = sweep.width;
							break;
						case (SweepParameterList.Drag_Coefficient):
							p1 = sweep.drag_coefficient;
							break;
						case (SweepParameterList.Mass):
							p1 = sweep.mass;
							break;
						case (SweepParameterList.Front_Axle_Weight_Distribution):
							p1 = sweep.front_axle_weight_dist;
							break;
						case (SweepParameterList.Wheelbase):
							p1 = sweep.wheelbase;
							break;
						case (SweepParameterList.Final_Drive_Ratio):
							p1 = sweep.final_drive_ratio;
							break;
						case (SweepParameterList.Gear_Ratio_1):
							p1 = sweep.gearRatio1;
							break;
						case (SweepParameterList.Gear_Ratio_2):
							p1 = sweep.gearRatio2;
							break;
						case (SweepParameterList.Gear_Ratio_3):
							p1 = sweep.gearRatio3;
							break;
						default:
							p1 = -1.0;
							break;
					}
					
					switch (this.Parameter2)
					{
						case (SweepParameterList.Height):
							p2 = sweep.height;
							break;
						case (SweepParameterList.Width):
							p2 = sweep.width;
							break;
						case (SweepParameterList.Drag_Coefficient):
							p2 = sweep.drag_coefficient;
							break;
						case (SweepParameterList.Mass):
							p2 = sweep.mass;
							break;
						case (SweepParameterList.Front_Axle_Weight_Distribution):
							p2 = sweep.front_axle_weight_dist;
							break;
						case (SweepParameterList.Wheelbase):
							p2 = sweep.wheelbase;
							break;
						case (SweepParameterList.Final_Drive_Ratio):
							p2 = sweep.final_drive_ratio;
							break;
						case (SweepParameterList.Gear_Ratio_1):
							p2 = sweep.gearRatio1;
							break;
						case (SweepParameterList.Gear_Ratio_2):
							p2 = sweep.gearRatio2;
							break;
						case (SweepParameterList.Gear_Ratio_3):
							p2 = sweep.gearRatio3;
							break;
						default:
							p2 = -1.0;
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// Finds the shortest non-negative 0 to 60 mph time and the parameter pair that produced
		/// it, using minValue so failed extractions marked -1.0 are skipped.
		/// </summary>
		public void extractOptimum0to60mph(
			out double optimum0to60mph_s, 
			out double p1, 
		    out double p2
		)
		{
			
			if (this.Sweeps == null)
			{
				throw new System.Exception("A sweep must be run before the results can be retreived.");
			}
			else
			{
				if (this.Sweeps.Count < 1)
				{
					throw new System.Exception("A sweep must be run before the results can be retreived.");
				}
			}
			
			double[] extractedValues = this.extract0to60mph_s();
			// minValue returns -1.0 when every time is negative; the loop then matches the records
			// holding -1.0 and reports the last one's parameters.
			optimum0to60mph_s        = this.minValue(extractedValues);
			p1                       = -1.0;
			p2                       = -1.0;
			
			Sweep sweep       = null;
			
			for (int i=0; i<Sweeps.Count; i++)
			{
				sweep = (Sweep)this.Sweeps[i];
				
				// The exact comparison works because minValue returns an element of the same array
				// built from these records, not a recomputed number.
				if (sweep.zeroTo60mph_s == optimum0to60mph_s)
				{
					switch (this.Parameter1)
					{
						case (SweepParameterList.Height):
							p1 = sweep.height;
							break;
						case (SweepParameterList.Width):
							p1 = sweep.width;
							break;
						case (SweepParameterList.Drag_Coefficient):
							p1 = sweep.drag_coefficient;
							break;
						case (SweepParameterList.Mass):
							p1 = sweep.mass;
							break;
						case (SweepParameterList.Front_Axle_Weight_Distribution):
							p1 = sweep.front_axle_weight_dist;
							break;
						case (SweepParameterList.Wheelbase):
							p1 = sweep.wheelbase;
							break;
						case (SweepParameterList.Final_Drive_Ratio):
							p1 = sweep.final_drive_ratio;
							break;
						case (SweepParameterList.Gear_Ratio_1):
							p1 = sweep.gearRatio1;
							break;
						case (SweepParameterList.Gear_Ratio_2):
							p1 = sweep.gearRatio2;
							break;
						case (SweepParameterList.Gear_Ratio_3):
							p1 = sweep.gearRatio3;
							break;
						default:
							p1 = -1.0;
							break;
					}
					
					switch (this.Parameter2)
					{
						case (SweepParameterList.Height):
							p2 = sweep.height;
							break;
						case (SweepParameterList.Width):
							p2 = sweep.width;
							break;
						case (SweepParameterList.Drag_Coefficient):
							p2 = sweep.drag_coefficient;
							break;
						case (SweepParameterList.Mass):
							p2 = sweep.mass;
							break;
						case (SweepParameterList.Front_Axle_Weight_Distribution):
							p2 = sweep.front_axle_weight_dist;
							break;
						case (SweepParameterList.Wheelbase):
							p2 = sweep.wheelbase;
							break;
						case (SweepParameterList.Final_Drive_Ratio):
							p2 = sweep.final_drive_ratio;
							break;
						case (SweepParameterList.Gear_Ratio_1):
							p2 = sweep.gearRatio1;
							break;
						case (SweepParameterList.Gear_Ratio_2):
							p2 = sweep.gearRatio2;
							break;
						case (SweepParameterList.Gear_Ratio_3):
							p2 = sweep.gearRatio3;
							break;
						default:
							p2 = -1.0;
							break;
					}
				}
			}		
		}
		
		/// <summary>
		/// Same search as extractOptimum0to60mph applied to the time to 60 feet; ties go to the
		/// last matching record.
		/// </summary>
		public void extractOptimum0to60ft(
			out double optimum0to60ft_s, 
			out double p1, 
		    out double p2
		)
		{
			if (this.Sweeps == null)
			{
				throw new System.Exception("A sweep must be run before the results can be retreived.");
			}
			else
			{
				if (this.Sweeps.Count < 1)
				{
					throw new System.Exception("A sweep must be run before the results can be retreived.");
				}
			}
			
			double[] extractedValues = this.extract0to60ft_s();
			// For times {1.9, -1.0, 1.7} maxValue gives 1.9 as the starting point and minValue
			// returns 1.7, skipping the -1.0 marker.
			optimum0to60ft_s        = this.minValue(extractedValues);
			p1                       = -1.0;
			p2                       = -1.0;
			
			Sweep sweep       = null;
			
			for (int i=0; i<Sweeps.Count; i++)
			{
				sweep = (Sweep)this.Sweeps[i];
				
				if (sweep.zeroTo60ft_s == optimum0to60ft_s)
				{
					switch (this.Parameter1)
					{
						case (SweepParameterList.Height):
							p1 = sweep.height;
							break;
						case (SweepParameterList.Width):
							p1 = sweep.width;
							break;
						case (SweepParameterList.Drag_Coefficient):
							p1 = sweep.drag_coefficient;
							break;
						case (SweepParameterList.Mass):
							p1 = sweep.mass;
							break;
						case (SweepParameterList.Front_Axle_Weight_Distribution):
							p1 = sweep.front_axle_weight_dist;
							break;
						case (SweepParameterList.Wheelbase):
							p1 = sweep.wheelbase;
							break;
						case (SweepParameterList.Final_Drive_Ratio):
							p1 = sweep.final_drive_ratio;
							break;
						case (SweepParameterList.Gear_Ratio_1):
							p1 = sweep.gearRatio1;
							break;
						case (SweepParameterList.Gear_Ratio_2):
							p1 = sweep.gearRatio2;
							break;
						case (SweepParameterList.Gear_Ratio_3):
							p1 = sweep.gearRatio3;
							break;
						default:
							p1 = -1.0;
							break;
					}
					
					switch (this.Parameter2)
					{
						case (SweepParameterList.Height):
							p2 = sweep.height;
							break;
						case (SweepParameterList.Width):
							p2 = sweep.width;
							break;
						case (SweepParameterList.Drag_Coefficient):
							p2 = sweep.drag_coefficient;
							break;
						case (SweepParameterList.Mass):
							p2 = sweep.mass;
							break;
						case (SweepParameterList.Front_Axle_Weight_Distribution):
							p2 = sweep.front_axle_weight_dist;
							break;
						case (SweepParameterList.Wheelbase):
							p2 = sweep.wheelbase;
							break;
						case (SweepParameterList.Final_Drive_Ratio):
							p2 = sweep.final_drive_ratio;
							break;
						case (SweepParameterList.Gear_Ratio_1):
							p2 = sweep.gearRatio1;
							break;
						case (SweepParameterList.Gear_Ratio_2):
							p2 = sweep.gearRatio2;
							break;
						case (SweepParameterList.Gear_Ratio_3):
							p2 = sweep.gearRatio3;
							break;
						default:
							p2 = -1.0;
							break;
					}
				}
			}		
		}
		
		/// <summary>
		/// Same search applied to the quarter-mile time; ties again resolve to the last matching
		/// record in list order.
		/// </summary>
		public void extractOptimum0toQuarterMile(
			out double optimumQuarterMile_s, 
			out double p1, 
		    out double p2
		)
		{
			if (this.Sweeps == null)
			{
				throw new System.Exception("A sweep must be run before the results can be retreived.");
			}
			else
			{
				if (this.Sweeps.Count < 1)
				{
					throw new System.Exception("A sweep must be run before the results can be retreived.");
				}
			}
			
			double[] extractedValues = this.extract0toQuarterMile_s();
			optimumQuarterMile_s     = this.minValue(extractedValues);
			p1                       = -1.0;
			p2                       = -1.0;
			
			Sweep sweep              = null;
			
			for (int i=0; i<Sweeps.Count; i++)
			{
				sweep = (Sweep)this.Sweeps[i];
				
				if (sweep.zeroToQuarterMile_s == optimumQuarterMile_s)
				{
					switch (this.Parameter1)
					{
						case (SweepParameterList.Height):
							p1 = sweep.height;
							break;
						case (SweepParameterList.Width):
							p1 = sweep.width;
							break;
						case (SweepParameterList.Drag_Coefficient):
							p1 = sweep.drag_coefficient;
							break;
						case (SweepParameterList.Mass):
							p1 = sweep.mass;
							break;
						case (SweepParameterList.Front_Axle_Weight_Distribution):
							p1 = sweep.front_axle_weight_dist;
							break;
						case (SweepParameterList.Wheelbase):
							p1 = sweep.wheelbase;
							break;
						case (SweepParameterList.Final_Drive_Ratio):
							p1 = sweep.final_drive_ratio;
							break;
						case (SweepParameterList.Gear_Ratio_1):
							p1 = sweep.gearRatio1;
							break;
						case (SweepParameterList.Gear_Ratio_2):
							p1 = sweep.gearRatio2;
							break;
						case (SweepParameterList.Gear_Ratio_3):
							p1 = sweep.gearRatio3;
							break;
						default:
							p1 = -1.0;
							break;
					}
					
					switch (this.Parameter2)
					{
						case (SweepParameterList.Height):
							p2 = sweep.height;
							break;
						case (SweepParameterList.Width):
							p2 = sweep.width;
							break;
						case (SweepParameterList.Drag_Coefficient):
							p2 = sweep.drag_coefficient;
							break;
						case (SweepParameterList.Mass):
							p2 = sweep.mass;
							break;
						case (SweepParameterList.Front_Axle_Weight_Distribution):
							p2 = sweep.front_axle_weight_dist;
							break;
						case (SweepParameterList.Wheelbase):
							p2 = sweep.wheelbase;
							break;
						case (SweepParameterList.Final_Drive_Ratio):
							p2 = sweep.final_drive_ratio;
							break;
						case (SweepParameterList.Gear_Ratio_1):
							p2 = sweep.gearRatio1;
							break;
						case (SweepParameterList.Gear_Ratio_2):
							p2 = sweep.gearRatio2;
							break;
						case (SweepParameterList.Gear_Ratio_3):
							p2 = sweep.gearRatio3;
							break;
						default:
							p2 = -1.0;
							break;
					}
				}
			}		
		}

		/// <summary>
		/// Copies zeroTo60mph_s from every record into a new array whose index matches the record's
		/// index in Sweeps.
		/// </summary>
		public double[] extract0to60mph_s()
		{
			double[] values = null;
			
			if (this.Sweeps == null)
			{
				throw new System.Exception("A sweep must be run before the results can be retreived.");
			}
			else
			{
				if (this.Sweeps.Count < 1)
				{
					throw new System.Exception("A sweep must be run before the results can be retreived.");
				}
			}
			
			if (this.Sweeps != null)
			{
				// The array is sized from the list count, so with noRuns 5 it holds 25 values.
				int valuesCount = this.Sweeps.Count;
				values = new double[valuesCount];
				
				Sweep sweep = null;
				
				for (int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)this.Sweeps[i];
					values[i] = sweep.zeroTo60mph_s;
				}
			}
			
			return values;
		}
		
		/// <summary>
		/// Copies et_mph, the quarter-mile speed, from every record in list order; extractOptimumET
		/// takes its maximum.
		/// </summary>
		public double[] extractET_mph()
		{
			double[] values = null;
			
			if (this.Sweeps == null)
			{
				throw new System.Exception("A sweep must be run before the results can be retreived.");
			}
			else
			{
				if (this.Sweeps.Count < 1)
				{
					throw new System.Exception("A sweep must be run before the results can be retreived.");
				}
			}
			
			if (this.Sweeps != null)
			{
				int valuesCount = this.Sweeps.Count;
				values = new double[valuesCount];
				
				Sweep sweep = null;
				
				for (int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)this.Sweeps[i];
					values[i] = sweep.et_mph;
				}
			}
			
			return values;
		}
		
		/// <summary>
		/// Copies zeroTo60ft_s from every record in list order, keeping -1.0 markers for failed
		/// extractions.
		/// </summary>
		public double[] extract0to60ft_s()
		{
			double[] values = null;
			
			if (this.Sweeps == null)
			{
				throw new System.Exception("A sweep must be run before the results can be retreived.");
			}
			else
			{
				if (this.Sweeps.Count < 1)
				{
					throw new System.Exception("A sweep must be run before the results can be retreived.");
				}
			}
			
			if (this.Sweeps != null)
			{
				int valuesCount = this.Sweeps.Count;
				values = new double[valuesCount];
				
				Sweep sweep = null;
				
				for (int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)this.Sweeps[i];
					values[i] = sweep.zeroTo60ft_s;
				}
			}
			
			return values;
		}
		
		/// <summary>
		/// Copies zeroToQuarterMile_s from every record in list order; extractOptimum0toQuarterMile
		/// takes its smallest non-negative value.
		/// </summary>
		public double[] extract0toQuarterMile_s()
		{
			double[] values = null;
			
			if (this.Sweeps == null)
			{
				throw new System.Exception("A sweep must be run before the results can be retreived.");
			}
			else
			{
				if (this.Sweeps.Count < 1)
				{
					throw new System.Exception("A sweep must be run before the results can be retreived.");
				}
			}
			
			if (this.Sweeps != null)
			{
				int valuesCount = this.Sweeps.Count;
				values = new double[valuesCount];
				
				Sweep sweep = null;
				
				for (int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)this.Sweeps[i];
					values[i] = sweep.zeroToQuarterMile_s;
				}
			}
			
			return values;
		}

		
		/// <summary>
		/// Returns the largest element; the caller must pass at least one value, because values[0]
		/// is read first and an empty array would throw.
		/// </summary>
		private double maxValue(double[] values)
		{
			double max = values[0];
			
			for (int i=0; i<values.Length; i++)
			{
				if (values[i] > max)
				{
					max = values[i];
				}
			}
			
			return max;
		}
		
		/// <summary>
		/// Returns the smallest non-negative element, or -1.0 when none is non-negative, so -1.0
		/// failure markers never count as the best time.
		/// </summary>
		private double minValue(double[] values)
		{
			// Starting from the maximum means that any non-negative element at or below it can
			// replace the start value.
			double min = maxValue(values);
			
			for (int i=0; i<values.Length; i++)
			{
				// For {5.2, -1.0, 4.8} the start is 5.2, -1.0 is skipped as negative, and 4.8
				// becomes the result.
				if ((values[i] < min) && (values[i] >= 0.0))
				{
					min = values[i];
				}
			}
				
			// The start value stays when no element is smaller and non-negative; it is negative
			// only if every element is, for example {-1.0, -1.0} gives -1.0.
			if (min >= 0.0)
			{
				return min;
			}
			else
			{
				return -1.0;
			}
		}
	}
}
