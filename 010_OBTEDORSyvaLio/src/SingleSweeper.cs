/*
 * Runs a one-parameter sweep over a vehicle simulation: one chassis or gearbox setting is stepped
 * across an even range, the simulation is rerun at each step, and the acceleration results are
 * stored and queried. RunSweep checks the configuration and saves the vehicle's starting value of
 * the chosen setting. It then builds the step values, and for each step writes the value into both
 * a fresh Sweep record and the live vehicle, runs the simulation and records four measurements,
 * using -1 where a measurement cannot be extracted. The vehicle is put back to its saved value
 * when the loop ends or the simulation throws. Results live in the Sweeps list in step order: the
 * extract methods turn one field into an array, and the optimum methods pick the best step,
 * skipping the -1 markers for the time measures. Every result query throws until a sweep has
 * produced at least one record, and the Parameter value at query time decides which Sweep field
 * counts as the swept value.
 */
using System;
using System.Collections;
using OBTEDOR.SyvaLio.Simulator;
using OBTEDOR.SyvaLio.Car;

namespace OBTEDOR.SyvaLio
{
	/// <summary>
	/// Holds one vehicle, one environment, the chosen parameter and a fixed min/max range; the
	/// vehicle is changed in place during a sweep, so anything reading it mid-sweep sees the
	/// current step's value rather than its own setting.
	/// </summary>
	public class SingleSweeper
	{
		/// <summary>
		/// Performs the whole run. The checks repeat the constructor's because Vehicle, Environment
		/// and Parameter have public setters and may have changed since. On a simulation failure
		/// the vehicle is restored and a VRException is thrown, leaving Sweeps with only the
		/// records of the steps that finished before it.
		/// </summary>
		private void sweep()
		{
			
			if(Parameter == SweepParameterList.Unknown)
			{
				throw new VRException("Parameter has not been set.  Sweep cancelled.");
			}

			if(Vehicle == null)
			{
				throw new VRException("A vehicle instance has not been set.  Sweep cancelled.");
			}
			if(Environment == null)
			{
				throw new VRException("The environment has not been set.  Sweep cancelled.");
			}
			// The range needs min strictly below max; the constructor accepts any pair, so this is
			// the first place an empty or reversed range is rejected.
			if(MinParameterValue >= MaxParameterValue)
			{
				throw new VRException("The minimum parameter value must be less than the maximum parameter value.");
			}

			// Weight distribution is a percentage, so both ends must lie in 0..100; for example 40
			// to 60 is accepted and 40 to 120 is not.
			if(Parameter == SweepParameterList.Front_Axle_Weight_Distribution)
			{
				if(MinParameterValue < 0.0 || MinParameterValue > 100.0)
				{
					throw new VRException("The minimum parameter for the Weight Distribution must be between 0 and 100");
				}
				if(MaxParameterValue < 0.0 || MaxParameterValue > 100.0)
				{
					throw new VRException("The maximum parameter for the Weight Distribution must be between 0 and 100");
				}
			}

			// Copy the starting parameter of interest
			copyParameter();

			// Ten evenly spaced values from min to max inclusive (see calcParameterSteps);
			// copyParameter has already saved the vehicle's own value, which the loop is about to
			// overwrite.
			double[] paramSweeps = calcParameterSteps(); 
			// Results of any earlier sweep are discarded, so the list only ever describes the
			// latest run.
			Sweeps.Clear();

			// temp variables
			Sweep s = null;
			// Each of these is reassigned on every pass, either by a successful extraction or by
			// its catch, so no value carries over from one step into the next.
			double sZeroTo60mph_s = 0;
			double sZeroTo60ft_s = 0;
			double sZeroToQuarterMile_s = 0;
			double sMaxVelocity_mph = 0;
			double sMaxVelocity_ms = 0;
			// Step i of paramSweeps becomes record i of Sweeps, so every extract array lines up
			// element for element with the step values.
			for(int i=0; i<paramSweeps.Length; i++)
			{
				s = new Sweep();
				// Writes the step value both into the record and into the live vehicle that runSim
				// uses.
				setParameter(s, Vehicle, paramSweeps[i]);
				try
				{
					Vehicle.runSim(Environment);
				}
				catch(Exception e)
				{
					// The original value is restored before rethrowing so a failed run does not
					// leave the vehicle at a sweep value; the new VRException carries only the
					// message of the caught exception.
					resetVehicle();
					throw new VRException("Error running simulation: " + e.Message);
				}

				// Assign the values
				try
				{
					// The four readings come from Vehicle.sim as left by the run just made, so
					// they must stay between runSim and the next setParameter. Any that throws is
					// recorded as -1.0, which the optimum lookups treat as no result.
					sZeroTo60mph_s = Vehicle.sim.extractTimeToVelocity_s(SI.milesHourToMetresSecond(60.0));
				}
				catch
				{
					sZeroTo60mph_s = -1.0;
				}
				try
				{
					// Time to cover 60 feet, with the distance converted to the simulator's
					// metres.
					sZeroTo60ft_s = Vehicle.sim.extractTimeToDistance_s(SI.feetToMetres(60.0));
				}
				catch
				{
					sZeroTo60ft_s = -1.0;
				}
				try
				{
					// Time to cover a quarter mile, with the distance converted to metres.
					sZeroToQuarterMile_s = Vehicle.sim.extractTimeToDistance_s(SI.milesToMetres(0.25));
				}
				catch
				{
					sZeroToQuarterMile_s = -1.0;
				}
				try
				{
					// Speed when the quarter mile is reached, converted from m/s to mph; this is
					// what ends up in et_mph and is the quantity the ET optimum maximises.
					sMaxVelocity_ms = Vehicle.sim.extractVelocityAtDistance_ms(SI.milesToMetres(0.25));
					sMaxVelocity_mph = SI.metresSecondToMilesHour(sMaxVelocity_ms);
				}
				catch
				{
					sMaxVelocity_mph = -1.0;
				}
				s.zeroTo60mph_s = sZeroTo60mph_s;
				s.zeroTo60ft_s = sZeroTo60ft_s;
				s.zeroToQuarterMile_s = sZeroToQuarterMile_s;
				s.et_mph = sMaxVelocity_mph;
				// A step whose run succeeded is added even if all four measurements failed; it
				// then holds -1 in each.
				Sweeps.Add(s);

			} // end the parameter loop
			// Restores the vehicle once every step has run.
			resetVehicle();					

		} // end sweep

		// Resets the parameter back to its orginal value
		private void resetVehicle()
		{
			// Writes parameter_start back into whichever setting Parameter names; it relies on
			// Parameter being the same as when copyParameter ran, and does nothing for Unknown.
			switch (Parameter) 
			{
				case SweepParameterList.Height:
					vehicle.Chassis.Height = parameter_start;
					break;
				case SweepParameterList.Width:
					vehicle.Chassis.Width = parameter_start;
					break;
				case SweepParameterList.Drag_Coefficient:
					vehicle.Chassis.DragCoefficient = parameter_start;
					break;
				case SweepParameterList.Mass:
					vehicle.Chassis.Mass = parameter_start;
					break;
				case SweepParameterList.Front_Axle_Weight_Distribution:
					vehicle.Chassis.FrontAxleWeightDist = parameter_start;
					break;
				case SweepParameterList.Wheelbase:
					vehicle.Chassis.Wheelbase = parameter_start;
					break;
				case SweepParameterList.Final_Drive_Ratio:
					vehicle.GearBox.FinalDriveRatio = parameter_start;
					break;
				case SweepParameterList.Gear_Ratio_1:
					vehicle.GearBox.setGearRatio(1, parameter_start);
					break;
				case SweepParameterList.Gear_Ratio_2:
					vehicle.GearBox.setGearRatio(2, parameter_start);
					break;
				case SweepParameterList.Gear_Ratio_3:
					vehicle.GearBox.setGearRatio(3, parameter_start);
					break;
			}
		}


		// Sets the parameter in the given vehicle equal to the given value
		private void setParameter(Sweep sweep, Vehicle vehicle, double value)
		{
			// The vehicle argument shadows the vehicle field; sweep passes Vehicle, which is the
			// same object. For a parameter not listed here neither the record nor the vehicle is
			// changed.
			switch (Parameter) 
			{
				case SweepParameterList.Height:
					sweep.height = value;
					vehicle.Chassis.Height = value;
					break;
				case SweepParameterList.Width:
					sweep.width = value;
					vehicle.Chassis.Width = value;
					break;
				case SweepParameterList.Drag_Coefficient:
					sweep.drag_coefficient = value;
					vehicle.Chassis.DragCoefficient = value;
					break;
				case SweepParameterList.Mass:
					sweep.mass = value;
					vehicle.Chassis.Mass = value;
					break;
				case SweepParameterList.Front_Axle_Weight_Distribution:
					// Values above 100 are cut back to 100. Max is checked to be at most 100, but
					// the steps are built by repeated addition, so rounding can leave the last one
					// a hair above it.
					if(value > 100.0)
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
				case SweepParameterList.Wheelbase:
					sweep.wheelbase = value;
					vehicle.Chassis.Wheelbase = value;
					break;
				case SweepParameterList.Final_Drive_Ratio:
					sweep.final_drive_ratio = value;
					vehicle.GearBox.FinalDriveRatio = value;
					break;
				case SweepParameterList.Gear_Ratio_1:
					sweep.gearRatio1 = value;
					vehicle.GearBox.setGearRatio(1, value);
					break;
				case SweepParameterList.Gear_Ratio_2:
					sweep.gearRatio2 = value;
					vehicle.GearBox.setGearRatio(2, value);
					break;
				case SweepParameterList.Gear_Ratio_3:
					sweep.gearRatio3 = value;
					vehicle.GearBox.setGearRatio(3, value);
					break;
			}
		}

		// Calcs the list of parameters
		private double[] calcParameterSteps()
		{
			// noRuns is fixed at 10, so the array always has ten entries.
			double[] paramSweeps = new double[noRuns];
			double diff, value, min;

			// get first sweep value
			min = MinParameterValue;
			value = min;
			diff = MaxParameterValue - MinParameterValue;
			// Dividing by noRuns-1 makes the first step land on min and the last on max: for min
			// 1000 and max 1900, diff is 900/9 = 100, giving 1000, 1100, ..., 1900.
			diff = diff / (noRuns-1);

			for(int i=0; i<paramSweeps.Length; i++)
			{
				paramSweeps[i] = value;
				// The value is accumulated rather than computed as min + i*diff, so floating-point
				// error can build up over the steps.
				value = value + diff;
			}
			return paramSweeps;
		}

		// Copy the current parameter
		private void copyParameter()
		{
			// Saves the current vehicle value of the swept setting into parameter_start so
			// resetVehicle can restore it; for a gear ratio only that one gear is saved.
			switch (Parameter) 
			{
				case SweepParameterList.Height:
					parameter_start = vehicle.Chassis.Height;
					break;
				case SweepParameterList.Width:
					parameter_start = vehicle.Chassis.Width;
					break;
				case SweepParameterList.Drag_Coefficient:
					parameter_start = vehicle.Chassis.DragCoefficient;
					break;
				case SweepParameterList.Mass:
					parameter_start = vehicle.Chassis.Mass;
					break;
				case SweepParameterList.Front_Axle_Weight_Distribution:
					parameter_start = vehicle.Chassis.FrontAxleWeightDist;
					break;
				case SweepParameterList.Wheelbase:
					parameter_start = vehicle.Chassis.Wheelbase;
					break;
				case SweepParameterList.Final_Drive_Ratio:
					parameter_start = vehicle.GearBox.FinalDriveRatio;
					break;
				case SweepParameterList.Gear_Ratio_1:
					parameter_start = vehicle.GearBox.getGearRatio(1);
					break;
				case SweepParameterList.Gear_Ratio_2:
					parameter_start = vehicle.GearBox.getGearRatio(2);
					break;
				case SweepParameterList.Gear_Ratio_3:
					parameter_start = vehicle.GearBox.getGearRatio(3);
					break;
			}
		}

		public void PrintResults()
		{
			// Both a null list, possible through the Sweeps setter, and an empty one mean there is
			// nothing to print.
			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be displayed.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be displayed.");
			}

			Console.Out.WriteLine("Sweep Results Summary");
			Console.Out.WriteLine("Vehicle: {0}\n", Vehicle.Description);
			Console.Out.Write("Parameter: ");
			// The label and the value column below follow Parameter as it is now, not as it was
			// during the sweep, so changing Parameter after a run prints a different Sweep field.
			switch (Parameter) 
			{
				case SweepParameterList.Height:
					Console.Out.Write("Height");
					break;
				case SweepParameterList.Width:
					Console.Out.Write("Width");
					break;
				case SweepParameterList.Drag_Coefficient:
					Console.Out.Write("Drag Coefficient");
					break;
				case SweepParameterList.Mass:
					Console.Out.Write("Mass");
					break;
				case SweepParameterList.Front_Axle_Weight_Distribution:
					Console.Out.Write("Front Axle Weight Dist");
					break;
				case SweepParameterList.Wheelbase:
					Console.Out.Write("Wheelbase");
					break;
				case SweepParameterList.Final_Drive_Ratio:
					Console.Out.Write("Final Drive Ratio");
					break;
				case SweepParameterList.Gear_Ratio_1:
					Console.Out.Write("Gear Ratio 1");
					break;
				case SweepParameterList.Gear_Ratio_2:
					Console.Out.Write("Gear Ratio 2");
					break;
				case SweepParameterList.Gear_Ratio_3:
					Console.Out.Write("Gear Ratio 3");
					break;
			}
			Console.Out.WriteLine();
			// Columns are the swept value, three times in seconds and the quarter-mile speed in
			// mph; each is printed with two decimals, so a failed measurement shows as -1.00.
			Console.Out.WriteLine("Param\t\t0-60mph\t\t0-60ft\t\t0-1/4mi\t\tET");

			Sweep s = null;
			double zeroTo60mph_s=0;
			double zeroTo60ft_s=0;
			double zeroToQuarterMile_s=0;
			double et_mph=0;
			double paramValue=0;
			for(int i=0; i<Sweeps.Count; i++)
			{
				s = (Sweep)Sweeps[i];
				zeroTo60mph_s = s.zeroTo60mph_s;
				zeroTo60ft_s = s.zeroTo60ft_s;
				zeroToQuarterMile_s = s.zeroToQuarterMile_s;
				et_mph = s.et_mph;
				
				switch (Parameter) 
				{
					case SweepParameterList.Height:
						paramValue = s.height;
						break;
					case SweepParameterList.Width:
						paramValue = s.width;
						break;
					case SweepParameterList.Drag_Coefficient:
						paramValue = s.drag_coefficient;
						break;
					case SweepParameterList.Mass:
						paramValue = s.mass;
						break;
					case SweepParameterList.Front_Axle_Weight_Distribution:
						paramValue = s.front_axle_weight_dist;
						break;
					case SweepParameterList.Wheelbase:
						paramValue = s.wheelbase;
						break;
					case SweepParameterList.Final_Drive_Ratio:
						paramValue = s.final_drive_ratio;
						break;
					case SweepParameterList.Gear_Ratio_1:
						paramValue = s.gearRatio1;
						break;
					case SweepParameterList.Gear_Ratio_2:
						paramValue = s.gearRatio2;
						break;
					case SweepParameterList.Gear_Ratio_3:
						paramValue = s.gearRatio3;
						break;
					default:
						// Unknown prints -1 as the swept value.
						paramValue = -1.0;
						break;
				}
				Console.Out.WriteLine("{0:F2}\t\t{1:F2}\t\t{2:F2}\t\t{3:F2}\t\t{4:F2}", paramValue, zeroTo60mph_s, zeroTo60ft_s, zeroToQuarterMile_s, et_mph);
			}
		}

		//
		// Returns the name of the parameter to sweep
		//
		private string getParameterName()
		{
			// Returns null when Parameter is Unknown or any value not listed; ParameterName passes
			// this straight through.
			switch (Parameter) 
			{
				case SweepParameterList.Height:
					return "Height";
				case SweepParameterList.Width:
					return "Width";
				case SweepParameterList.Drag_Coefficient:
					return "Drag Coefficient";
				case SweepParameterList.Mass:
					return "Mass";
				case SweepParameterList.Front_Axle_Weight_Distribution:
					return "Front Axle Weight Distribution";
				case SweepParameterList.Wheelbase:
					return "Wheelbase";
				case SweepParameterList.Final_Drive_Ratio:
					return "Final Drive Ratio";
				case SweepParameterList.Gear_Ratio_1:
					return "Gear Ratio 1";
				case SweepParameterList.Gear_Ratio_2:
					return "Gear Ratio 2";
				case SweepParameterList.Gear_Ratio_3:
					return "Gear Ratio 3";
			}
			return null;
		}

		// Returns the parameter unit as string
		// ie meters, kg, etc
		private string getParameterUnit()
		{
			// Dimensionless settings such as the drag coefficient and the ratios return an empty
			// string, while Unknown returns null, so callers can tell the two apart.
			switch (Parameter) 
			{
				case SweepParameterList.Height:
					return "m";
				case SweepParameterList.Width:
					return "m";
				case SweepParameterList.Drag_Coefficient:
					return "";
				case SweepParameterList.Mass:
					return "kg";
				case SweepParameterList.Front_Axle_Weight_Distribution:
					return "%";
				case SweepParameterList.Wheelbase:
					return "m";
				case SweepParameterList.Final_Drive_Ratio:
					return "";
				case SweepParameterList.Gear_Ratio_1:
					return "";
				case SweepParameterList.Gear_Ratio_2:
					return "";
				case SweepParameterList.Gear_Ratio_3:
					return "";
			}
			return null;

		}

		//
		// Returns an array of the height values
		//
		public double[] extractHeight_m()
		{
			double[] values = null;

			// This guard and the empty check are shared by every extract method: before any sweep,
			// or after one that failed on its first step, the list is empty and the call throws.
			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Copies height from each record in step order; index i matches index i of
					// every other extract array.
					values[i] = sweep.height;
				}
			}
			return values;
		}

		//
		// Returns an array of the width values
		//
		public double[] extractWidth_m()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Width of each step's record, in sweep order.
					values[i] = sweep.width;
				}
			}
			return values;
		}

		// Returns an array of the DragCoefficient values
		public double[] extractDragCoefficient()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Drag coefficient per step; it is dimensionless, so the method name has no
					// unit suffix.
					values[i] = sweep.drag_coefficient;
				}
			}
			return values;
		}

		// Returns an array of the Mass values
		public double[] extractMass_kg()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Mass of each record; the _kg suffix matches the unit getParameterUnit
					// reports for mass.
					values[i] = sweep.mass;
				}
			}
			return values;
		}

		// Returns an array of the FrontAxleWeightDist values
		public double[] extractFrontAxleWeightDist()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Front axle weight distribution per step, as a percentage no higher than 100
					// after the clamp in setParameter.
					values[i] = sweep.front_axle_weight_dist;
				}
			}
			return values;
		}

		// Returns an array of the wheelbase values
		public double[] extractWheelbase_m()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Wheelbase of each record, in step order.
					values[i] = sweep.wheelbase;
				}
			}
			return values;
		}

		// Returns an array of the FinalDriveRatio values
		public double[] extractFinalDriveRatio()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Final drive ratio per step.
					values[i] = sweep.final_drive_ratio;
				}
			}
			return values;
		}

		// Returns an array of the GearRatio 1 values
		public double[] extractGearRatio1()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Ratio of gear 1, the index setParameter passes to setGearRatio for this
					// parameter.
					values[i] = sweep.gearRatio1;
				}
			}
			return values;
		}

		// Returns an array of the GearRatio 2 values
		public double[] extractGearRatio2()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Ratio of gear 2 per step.
					values[i] = sweep.gearRatio2;
				}
			}
			return values;
		}

		// Returns an array of the GearRatio 3 values
		public double[] extractGearRatio3()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Ratio of gear 3 per step.
					values[i] = sweep.gearRatio3;
				}
			}
			return values;
		}

		// Returns an array of the zeroTo60mph_s values
		public double[] extract0to60mph_s()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// 0-60 mph time per step in seconds; -1.0 marks a step where it could not be
					// extracted.
					values[i] = sweep.zeroTo60mph_s;
				}
			}
			return values;
		}

		// Returns an array of the zeroTo60ft_s values
		public double[] extract0to60ft_s()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// 0-60 ft time per step; -1.0 marks a failed extraction.
					values[i] = sweep.zeroTo60ft_s;
				}
			}
			return values;
		}

		// Returns an array of the zeroToQuarterMile_s values
		public double[] extract0toQuarterMile_s()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Quarter-mile time per step; -1.0 marks a failed extraction.
					values[i] = sweep.zeroToQuarterMile_s;
				}
			}
			return values;
		}

		// Returns an array of the et_mph values
		public double[] extractET_mph()
		{
			double[] values = null;

			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps != null)
			{
				int count = Sweeps.Count;
				values = new double[count];
				Sweep sweep = null;
				for(int i=0; i<Sweeps.Count; i++)
				{
					sweep = (Sweep)Sweeps[i];
					// Quarter-mile speed in mph per step; -1.0 where the speed lookup threw.
					values[i] = sweep.et_mph;
				}
			}
			return values;
		}

		/// <summary>
		/// Finds the highest quarter-mile speed and the swept value that produced it. A higher
		/// speed is better, so maxValue is used here, while the time optimums use minValue.
		/// </summary>
		public void extractOptimumET(out double optimumET_mph, out double parameterValue)
		{
			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			double[] values = extractET_mph();
			// The maximum is taken over all records including -1 markers; since -1 is below any
			// real speed it only wins when every step failed.
			optimumET_mph = maxValue(values);
			parameterValue = -1.0;
			Sweep sweep = null;
			for(int i=0; i<Sweeps.Count; i++)
			{
				sweep = (Sweep)Sweeps[i];
				// Exact equality works because optimumET_mph is one of the stored values copied
				// unchanged. The loop does not stop at the first match, so on a tie the last
				// matching step's value is returned.
				if(sweep.et_mph == optimumET_mph)
				{
					switch (Parameter) 
					{
						case SweepParameterList.Height:
							parameterValue = sweep.height;
							break;
						case SweepParameterList.Width:
							parameterValue = sweep.width;
							break;
						case SweepParameterList.Drag_Coefficient:
							parameterValue = sweep.drag_coefficient;
							break;
						case SweepParameterList.Mass:
							parameterValue = sweep.mass;
							break;
						case SweepParameterList.Front_Axle_Weight_Distribution:
							parameterValue = sweep.front_axle_weight_dist;
							break;
						case SweepParameterList.Wheelbase:
							parameterValue = sweep.wheelbase;
							break;
						case SweepParameterList.Final_Drive_Ratio:
							parameterValue = sweep.final_drive_ratio;
							break;
						case SweepParameterList.Gear_Ratio_1:
							parameterValue = sweep.gearRatio1;
							break;
						case SweepParameterList.Gear_Ratio_2:
							parameterValue = sweep.gearRatio2;
							break;
						case SweepParameterList.Gear_Ratio_3:
							parameterValue = sweep.gearRatio3;
							break;
						default:
							parameterValue = -1.0;
							break;

					}
				}
			}
		}
		/// <summary>
		/// Finds the shortest 0-60 mph time and the swept value that produced it; minValue ignores
		/// the -1 failure markers.
		/// </summary>
		public void extractOptimum0to60mph(out double optimum0to60mph_s, out double parameterValue)
		{
			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}

			double[] values = extract0to60mph_s();
			// Example: times {-1, 6.8, 6.1, 6.4} give 6.1, and parameterValue becomes the swept
			// value of the third step.
			optimum0to60mph_s = minValue(values);
			parameterValue = -1.0;
			Sweep sweep = null;
			for(int i=0; i<Sweeps.Count; i++)
			{
				sweep = (Sweep)Sweeps[i];
				// If every time is -1, minValue returns -1, which optimum0to60mphExists treats as
				// no optimum.
				if(sweep.zeroTo60mph_s == optimum0to60mph_s)
				{
					switch (Parameter) 
					{
						case SweepParameterList.Height:
							parameterValue = sweep.height;
							break;
						case SweepParameterList.Width:
							parameterValue = sweep.width;
							break;
						case SweepParameterList.Drag_Coefficient:
							parameterValue = sweep.drag_coefficient;
							break;
						case SweepParameterList.Mass:
							parameterValue = sweep.mass;
							break;
						case SweepParameterList.Front_Axle_Weight_Distribution:
							parameterValue = sweep.front_axle_weight_dist;
							break;
						case SweepParameterList.Wheelbase:
							parameterValue = sweep.wheelbase;
							break;
						case SweepParameterList.Final_Drive_Ratio:
							parameterValue = sweep.final_drive_ratio;
							break;
						case SweepParameterList.Gear_Ratio_1:
							parameterValue = sweep.gearRatio1;
							break;
						case SweepParameterList.Gear_Ratio_2:
							parameterValue = sweep.gearRatio2;
							break;
						case SweepParameterList.Gear_Ratio_3:
							parameterValue = sweep.gearRatio3;
							break;
						default:
							parameterValue = -1.0;
							break;

					}
				}
			}
		}

		/// <summary>
		/// Same search as extractOptimum0to60mph, applied to the 60 ft times.
		/// </summary>
		public void extractOptimum0to60ft(out double optimum0to60ft_s, out double parameterValue)
		{
			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}

			double[] values = extract0to60ft_s();
			optimum0to60ft_s = minValue(values);
			parameterValue = -1.0;
			Sweep sweep = null;
			for(int i=0; i<Sweeps.Count; i++)
			{
				sweep = (Sweep)Sweeps[i];
				// On ties the last matching step wins.
				if(sweep.zeroTo60ft_s == optimum0to60ft_s)
				{
					switch (Parameter) 
					{
						case SweepParameterList.Height:
							parameterValue = sweep.height;
							break;
						case SweepParameterList.Width:
							parameterValue = sweep.width;
							break;
						case SweepParameterList.Drag_Coefficient:
							parameterValue = sweep.drag_coefficient;
							break;
						case SweepParameterList.Mass:
							parameterValue = sweep.mass;
							break;
						case SweepParameterList.Front_Axle_Weight_Distribution:
							parameterValue = sweep.front_axle_weight_dist;
							break;
						case SweepParameterList.Wheelbase:
							parameterValue = sweep.wheelbase;
							break;
						case SweepParameterList.Final_Drive_Ratio:
							parameterValue = sweep.final_drive_ratio;
							break;
						case SweepParameterList.Gear_Ratio_1:
							parameterValue = sweep.gearRatio1;
							break;
						case SweepParameterList.Gear_Ratio_2:
							parameterValue = sweep.gearRatio2;
							break;
						case SweepParameterList.Gear_Ratio_3:
							parameterValue = sweep.gearRatio3;
							break;
						default:
							parameterValue = -1.0;
							break;

					}
				}
			}
		}

		/// <summary>
		/// Same search again, applied to the quarter-mile times.
		/// </summary>
		public void extractOptimum0toQuarterMile(out double optimumQuarterMile_s, out double parameterValue)
		{
			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}

			double[] values = extract0toQuarterMile_s();
			optimumQuarterMile_s = minValue(values);
			parameterValue = -1.0;
			Sweep sweep = null;
			for(int i=0; i<Sweeps.Count; i++)
			{
				sweep = (Sweep)Sweeps[i];
				if(sweep.zeroToQuarterMile_s == optimumQuarterMile_s)
				{
					switch (Parameter) 
					{
						case SweepParameterList.Height:
							parameterValue = sweep.height;
							break;
						case SweepParameterList.Width:
							parameterValue = sweep.width;
							break;
						case SweepParameterList.Drag_Coefficient:
							parameterValue = sweep.drag_coefficient;
							break;
						case SweepParameterList.Mass:
							parameterValue = sweep.mass;
							break;
						case SweepParameterList.Front_Axle_Weight_Distribution:
							parameterValue = sweep.front_axle_weight_dist;
							break;
						case SweepParameterList.Wheelbase:
							parameterValue = sweep.wheelbase;
							break;
						case SweepParameterList.Final_Drive_Ratio:
							parameterValue = sweep.final_drive_ratio;
							break;
						case SweepParameterList.Gear_Ratio_1:
							parameterValue = sweep.gearRatio1;
							break;
						case SweepParameterList.Gear_Ratio_2:
							parameterValue = sweep.gearRatio2;
							break;
						case SweepParameterList.Gear_Ratio_3:
							parameterValue = sweep.gearRatio3;
							break;
						default:
							parameterValue = -1.0;
							break;

					}
				}
			}
		}


		//
		// Returns the max value of an array of values
		//
		private double maxValue(double[] values)
		{
			// Needs at least one element; the callers' empty-list checks guarantee it. Starting
			// from values[0] means the first pass compares it with itself, which changes nothing.
			double maxValue = values[0];
			for(int i=0; i<values.Length; i++)
			{
				if(values[i] > maxValue)
					maxValue = values[i];
			}
			return maxValue;
		}

		// 
		// Returns the min value of an array of values
		//
		private double minValue(double[] values)
		{
			// Starts from the largest value so that any non-negative entry can only lower it;
			// entries below zero, such as the -1 failure markers, are skipped.
			double largest = maxValue(values);
			double minValue = largest;

			for(int i=0; i<values.Length; i++)
			{
				if(values[i] < minValue && values[i] >= 0)
					minValue = values[i];

			}
			// Negative only when the largest value was itself negative, that is, every entry was
			// below zero; -1 is then returned. Example: {-1, -1} gives -1, while {-1, 5.2, 4.8}
			// gives 4.8.
			if (minValue >= 0)
				return minValue;
			else
				return -1;
		}

		/// <summary>
		/// Reads the live vehicle setting rather than a sweep record; after RunSweep returns, it
		/// gives the restored starting value. Returns -1.0 when Parameter is Unknown.
		/// </summary>
		public double getCurrentParameterValue()
		{
			if(Vehicle == null)
			{
				throw new Exception("A vehicle must be set before the value can be retreived.");
			}

			switch (Parameter) 
			{
				case SweepParameterList.Height:
					return Vehicle.Chassis.Height;
				case SweepParameterList.Width:
					return Vehicle.Chassis.Width;
				case SweepParameterList.Drag_Coefficient:
					return Vehicle.Chassis.DragCoefficient;
				case SweepParameterList.Mass:
					return Vehicle.Chassis.Mass;
				case SweepParameterList.Front_Axle_Weight_Distribution:
					return Vehicle.Chassis.FrontAxleWeightDist;
				case SweepParameterList.Wheelbase:
					return Vehicle.Chassis.Wheelbase;
				case SweepParameterList.Final_Drive_Ratio:
					return Vehicle.GearBox.FinalDriveRatio;
				case SweepParameterList.Gear_Ratio_1:
					return Vehicle.GearBox.getGearRatio(1);
				case SweepParameterList.Gear_Ratio_2:
					return Vehicle.GearBox.getGearRatio(2);
				case SweepParameterList.Gear_Ratio_3:
					return Vehicle.GearBox.getGearRatio(3);
			}
			return -1.0;
		}

		// get the current sweep param values
		public double[] getParameterValues()
		{
			// These checks repeat those inside the extract methods, so the same exception is
			// raised either way.
			if(Sweeps == null)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			if(Sweeps.Count <1)
			{
				throw new Exception("A sweep must be run before the results can be retreived.");
			}
			// Returns the swept setting's column from the records, chosen by the current
			// Parameter; returns null if Parameter is Unknown.
			switch (Parameter) 
			{
				case SweepParameterList.Height:
					return extractHeight_m();
				case SweepParameterList.Width:
					return extractWidth_m();
				case SweepParameterList.Drag_Coefficient:
					return extractDragCoefficient();
				case SweepParameterList.Mass:
					return extractMass_kg();
				case SweepParameterList.Front_Axle_Weight_Distribution:
					return extractFrontAxleWeightDist();
				case SweepParameterList.Wheelbase:
					return extractWheelbase_m();
				case SweepParameterList.Final_Drive_Ratio:
					return extractFinalDriveRatio();
				case SweepParameterList.Gear_Ratio_1:
					return extractGearRatio1();
				case SweepParameterList.Gear_Ratio_2:
					return extractGearRatio2();
				case SweepParameterList.Gear_Ratio_3:
					return extractGearRatio3();
			}

			return null;

		}

		// Return true if the optimum 0-60 mph time
		// exists within the sweep limits
		public bool optimum0to60mphExists()
		{
			double optimum0to60mph_s;
			double parameterValue;

			// Throws if no sweep has produced records, since extractOptimum0to60mph does; only the
			// time is used and the parameter value is dropped.
			extractOptimum0to60mph(out optimum0to60mph_s, out parameterValue);

			// A time of zero or the -1 marker counts as no optimum.
			if(optimum0to60mph_s > 0)
				return true;
			else
				return false;
		}

		// Return true if the optimum 0-60 ft time
		// exists within the sweep limits
		public bool optimum0to60ftExists()
		{
			double optimum0to60ft_s;
			double parameterValue;

			extractOptimum0to60ft(out optimum0to60ft_s, out parameterValue);

			// As for 0-60 mph: zero or -1 means no optimum was found.
			if(optimum0to60ft_s > 0)
				return true;
			else
				return false;
		}

		// Return true if the optimum 1/4 mile time
		// exists within the sweep limits
		public bool optimum0toQuarterMileExists()
		{
			double optimum0toQuarterMile_s;
			double parameterValue;

			extractOptimum0toQuarterMile(out optimum0toQuarterMile_s, out parameterValue);

			// As for 0-60 mph: zero or -1 means no optimum was found.
			if(optimum0toQuarterMile_s > 0)
				return true;
			else
				return false;
		}

		// Return true if the optimum et speed exists
		// within the sweep limits
		public bool optimumETSpeedExists()
		{
			double optimumET_mph;
			double parameterValue;

			extractOptimumET(out optimumET_mph, out parameterValue);

			// The ET optimum comes from maxValue, so it is -1 only when every step failed; a
			// maximum speed of zero also reports false.
			if(optimumET_mph > 0)
				return true;
			else
				return false;
		}
		

		#region " Constructors "

		/// <summary>
		/// Checks vehicle, environment and parameter but not the range; min and max have no
		/// setters, so a bad range stays for the life of the object and is only rejected when
		/// RunSweep is called.
		/// </summary>
		public SingleSweeper(Vehicle vehicle, Environment env, SweepParameterList p, double min, double max)
		{
			// Vehicle, Environment, Parameter and paramValues.
			// these must be set before running a sweep
			if(vehicle == null)
			{
				throw new VRException("Vehicle instance cannot be null.");
			}
			if(env == null)
			{
				throw new VRException("Environment instance cannot be null.");
			}
			if(p == SweepParameterList.Unknown)
			{
				throw new VRException("Parameter must be set to a valid sweep parameter.");
			}
			this.vehicle = vehicle;
			this.env = env;
			this.parameter = p;
			this.minParameterValue = min;
			this.maxParameterValue = max;
		}

		#endregion

		#region " Private Attributes "
		// runtime variables
		private ArrayList sweeps = new ArrayList();
		/// <summary>
		/// Number of steps per sweep, counting both ends of the range; nothing changes it, so a
		/// sweep produces at most ten records.
		/// </summary>
		private int noRuns = 10;
		/// <summary>
		/// Changed in place during a sweep and restored afterwards.
		/// </summary>
		private Vehicle vehicle;	// Not null
		private Environment env;	// Not null
		/// <summary>
		/// Starts as Unknown; the constructor rejects Unknown, but the Parameter setter can set it
		/// back, which RunSweep then rejects.
		/// </summary>
		private SweepParameterList parameter = SweepParameterList.Unknown;
		private double minParameterValue;
		private double maxParameterValue;
		/// <summary>
		/// The swept setting's value from before the sweep; it is only meaningful between
		/// copyParameter and resetVehicle within one run.
		/// </summary>
		private double parameter_start;
		#endregion

		#region " Properties "
		// Properties
		public double MinParameterValue 
		{ 
			// Read-only: the range is set once by the constructor.
			get { return minParameterValue; }
		}
		public double MaxParameterValue 
		{ 
			get { return maxParameterValue; } 
		}
		public Vehicle Vehicle 
		{ 
			get { return vehicle; }
			set { vehicle = value; }
		}
		public Environment Environment 
		{ 
			get { return env; }
			set { env = value; }
		}
		public ArrayList Sweeps 
		{ 
			get { return sweeps; }
			// The setter lets callers replace the result list; the query methods cast every entry
			// to Sweep and throw while the list is null or empty.
			set { sweeps = value; }
		}

		public SweepParameterList Parameter
		{
			get{return parameter;}
			// Changing this after a sweep changes which Sweep field the print, optimum and
			// parameter-value methods read, and which vehicle setting the next run overwrites.
			set{parameter = value;}
		}
		/// <summary>
		/// Both return null when Parameter is Unknown.
		/// </summary>
		public string ParameterName{ get{return getParameterName();} }
		public string ParameterUnit{get{return getParameterUnit();} } 

		#endregion

		#region " Methods "

		/// <summary>
		/// Public entry point: the chosen vehicle setting is overwritten at each step and restored
		/// when the loop finishes or runSim throws.
		/// </summary>
		public void RunSweep()
		{
			sweep();
		}
		#endregion


    }//end SingleSweeper


}
