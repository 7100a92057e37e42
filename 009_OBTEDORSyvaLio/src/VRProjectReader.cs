/*
 * Turns an exported project XML file into the simulator's data model: one Vehicle for the player,
 * an Environment, and lists of opponent and comparison vehicles. A constructor loads the whole
 * document and then calls the load methods, each of which finds its section by absolute XPath and
 * hands every vehicle element to extractVehicle. extractVehicle drives the many small getters, and
 * each getter reads one relative path through selectSingleNodeValue. Missing single numbers fall
 * back to zero, while missing or unrecognised enumeration names throw. Results are kept in fields
 * behind read-only properties, so each instance holds the results of one file.
 */
using System;
using System.Collections;
using System.Xml;
using OBTEDOR.SyvaLio.Car;
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio
{
	/// <summary>
	/// Reads in a XML file containing all simulation settings, which is exported with the SyvaLio Project Builder program.
	/// </summary>
	public class VRProjectReader
	{
		/// <summary>
		/// Holds the parsed file; every load method queries this one instance after the
		/// constructor's Load call.
		/// </summary>
		private XmlDocument doc = new XmlDocument();
		private XmlNodeReader reader;
		/// <summary>
		/// Passed straight to XmlDocument.Load; when null, the constructor loads nothing and all
		/// four results stay null.
		/// </summary>
		private String fileUrl;

		private Vehicle vehicle;
		private Environment environment;
		/// <summary>
		/// Untyped lists of Vehicle objects in document order, null unless their load method ran.
		/// </summary>
		private ArrayList opponents;
		private ArrayList comparisons;

		/// <summary>
		/// Loads the sections in a fixed order: vehicle, environment, opponents, comparisons. A
		/// failure in any of them stops the rest. The outer catch replaces the exception with a new
		/// plain Exception carrying only the message, so callers cannot catch specific types such
		/// as FormatException.
		/// </summary>
		public VRProjectReader(String url)
		{
			try
			{
				fileUrl = url;

				reader = new XmlNodeReader(doc);

				if(fileUrl != null)
				{
					try
					{
						// With a null resolver, Load does not fetch external resources such as
						// DTDs or entities referenced by the file.
						doc.XmlResolver = null;
						doc.Load(fileUrl);

						// now extract the data into the needed classes.
						loadVehicle();
						loadEnvironment();
						loadOpponents();
						loadComparisons();
					}
					catch(Exception e)
					{
						throw e;
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}
		}	// end constructor


		public Vehicle Vehicle
		{
			get
			{
				return vehicle;
			}
		}

		public Environment Environment
		{
			get
			{
				return environment;
			}
		}

		/// <summary>
		/// Stays null when the two-argument constructor runs with readOpponents false.
		/// </summary>
		public ArrayList Opponents
		{
			get
			{
				return opponents;
			}
		}

		/// <summary>
		/// Only the single-argument constructor fills this; the two-argument constructor leaves it
		/// null even when readOpponents is true.
		/// </summary>
		public ArrayList Comparisons
		{
			get
			{
				return comparisons;
			}
		}



		/// <summary>
		/// Builds a fresh list from every vehicle element under comparisons, in document order; no
		/// matches give an empty list rather than null. A vehicle that fails extraction aborts the
		/// whole list.
		/// </summary>
		private void loadComparisons()
		{
			comparisons = new ArrayList();

			// get the nodes
			XmlNodeList opponentNodes = doc.SelectNodes("/vr-project/comparisons/vehicle");
			int size = opponentNodes.Count;

			Vehicle vehicle = null;
			XmlNode node;

			// now process each one
			for(int i=0; i< opponentNodes.Count; i++)
			{
				node = opponentNodes.Item(i);
				vehicle = extractVehicle(node);

				comparisons.Add(vehicle);
			}
		}

		/// <summary>
		/// Constructor that can be used to read project file, but we only need the vehicle data
		/// </summary>
		public VRProjectReader(String url, bool readOpponents)
		{
			// Given a path, it loads the vehicle and, when readOpponents is true, also the
			// environment and opponents. Comparisons are never read here. Errors surface as a
			// plain Exception whose message is prefixed with "Cannot read project file: ".
			try
			{
				fileUrl = url;

				reader = new XmlNodeReader(doc);

				if(fileUrl != null)
				{
					try
					{
						doc.XmlResolver = null;
						doc.Load(fileUrl);

						// now extract the data into the needed classes.

						loadVehicle();

						if(readOpponents)
						{
							loadEnvironment();
							loadOpponents();
						}
					}
					catch(Exception e)
					{
						throw e;
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception("Cannot read project file: " + e.Message);
			}
		}	// end constructor


		/// <summary>
		/// Reads the player's vehicle from the single /vr-project/vehicle element. If that element
		/// is missing, node is null and the first relative lookup in extractVehicle throws, which
		/// the constructor rewraps.
		/// </summary>
		private void loadVehicle()
		{
			// new data model for the data:
			vehicle = new Vehicle();

			try
			{
				XmlNode node = doc.SelectSingleNode("/vr-project/vehicle");

				vehicle = extractVehicle(node);


			}
			catch(Exception e)
			{
				throw e;
			}
		}	// end loadVehicle()

		/// <summary>
		/// Reads the environment element's race and weather values into a new Environment. Missing
		/// numbers become 0, so AirTemperature and AirPressure end up 0 rather than their
		/// Double.MinValue defaults. A missing or unknown weather type throws before any property
		/// is set.
		/// </summary>
		private void loadEnvironment()
		{
			environment = new Environment();

			try
			{
				XmlNode node = doc.SelectSingleNode("/vr-project/environment");

				double startDelay, slopeAngle;
				WeatherType weatherType;
				double airPressure;
				double airTemperature;

				startDelay = getRaceStartDelay(node);
				slopeAngle = getTrackSlopeAngle(node);

				weatherType = getWeatherType(node);
				airPressure = getAirPressure(node);
				airTemperature = getAirTemperature(node);

				environment.AirPressure = airPressure;
				environment.AirTemperature = airTemperature;
				environment.WeatherType = weatherType;
				environment.StartDelay = startDelay;
				environment.SlopeAngle = slopeAngle;
			}
			catch(Exception e)
			{
				throw e;
			}
		}	// end loadEnvironment()

		/// <summary>
		/// Same pattern as loadComparisons, applied to the opponents section.
		/// </summary>
		private void loadOpponents()
		{
			opponents = new ArrayList();

			// get the nodes
			XmlNodeList opponentNodes = doc.SelectNodes("/vr-project/opponents/vehicle");
			int size = opponentNodes.Count;

			Vehicle vehicle = null;
			XmlNode node;

			// now process each one
			for(int i=0; i< opponentNodes.Count; i++)
			{
				node = opponentNodes.Item(i);
				vehicle = extractVehicle(node);

				opponents.Add(vehicle);
			}

		}	// end loadOpponents()


		/// <summary>
		/// Matches the drive-configuration text exactly and case-sensitively against each
		/// DriveLineConfig member name, so the file must hold a name such as DriveLine_Awd. Unlike
		/// the numeric getters there is no default: a missing, empty or unrecognised value throws
		/// and aborts the whole vehicle.
		/// </summary>
		private DriveLineConfig getDriveConfiguration(XmlNode node)
		{
			String driveConfig; 

			driveConfig = selectSingleNodeValue("chassis/drive-configuration", node);

			if(driveConfig != null && !driveConfig.Equals(""))
			{

				if(driveConfig.Equals(DriveLineConfig.DriveLine_Rwd.ToString()))
				{
					return DriveLineConfig.DriveLine_Rwd;
				}

				if(driveConfig.Equals(DriveLineConfig.DriveLine_Fwd.ToString()))
				{
					return DriveLineConfig.DriveLine_Fwd;
				}

				if(driveConfig.Equals(DriveLineConfig.DriveLine_Awd.ToString()))
				{
					return DriveLineConfig.DriveLine_Awd;
				}
			}


			throw new Exception("Drive Configuration does not exist");
		}	// end getDriveConfig()

		/// <summary>
		/// Pattern shared by the numeric getters: a missing element (null) or an empty one yields
		/// 0. Otherwise Double.Parse reads the text with the current culture's number format and
		/// throws on anything it cannot parse. A stored 0 therefore cannot be told apart from an
		/// absent value.
		/// </summary>
		private double getMass(XmlNode node)
		{
			String mass;

			mass = selectSingleNodeValue("chassis/mass", node);

			if(mass != null && !mass.Equals(""))
			{
				return Double.Parse(mass);
			}

			return 0d;
		}


		private double getHeight(XmlNode node)
		{
			String height;

			height = selectSingleNodeValue("chassis/height", node);

			if(height != null && !height.Equals(""))
			{
				return Double.Parse(height);
			}

			return 0d;
		}


		private double getWidth(XmlNode node)
		{
			String width;

			width = selectSingleNodeValue("chassis/width", node);

			if(width != null && !width.Equals(""))
			{
				return Double.Parse(width);
			}

			return 0d;
		}

		/// <summary>
		/// Reads the same chassis/wheelbase element, with the same fallback, as getWheelbase.
		/// </summary>
		private double getWheelbsae(XmlNode node)
		{
			String wheelbase;

			wheelbase = selectSingleNodeValue("chassis/wheelbase", node);

			if(wheelbase != null && !wheelbase.Equals(""))
			{
				return Double.Parse(wheelbase);
			}

			return 0d;
		}


		/// <summary>
		/// No range check is made, so any parsable number, including a negative one, is passed on
		/// unchanged.
		/// </summary>
		private double getFrontAxleWeightDist(XmlNode node)
		{
			String axleWeightDist;

			axleWeightDist = selectSingleNodeValue("chassis/front-axle-weight-dist", node);

			if(axleWeightDist != null && !axleWeightDist.Equals(""))
			{
				return Double.Parse(axleWeightDist);
			}

			return 0d;
		}


		private double getWheelbase(XmlNode node)
		{
			String wheelbase;

			wheelbase = selectSingleNodeValue("chassis/wheelbase", node);

			if(wheelbase != null && !wheelbase.Equals(""))
			{
				return Double.Parse(wheelbase);
			}

			return 0d;
		}

		/// <summary>
		/// Exact, case-sensitive match against the two GearBoxConfig names; anything else throws.
		/// </summary>
		private GearBoxConfig getGearBoxConfiguration(XmlNode node)
		{
			String gearBoxConfig;

			gearBoxConfig = selectSingleNodeValue("gearbox/transmission-type", node);

			if(gearBoxConfig != null && !gearBoxConfig.Equals(""))
			{
				if(gearBoxConfig.Equals(GearBoxConfig.GearBox_Manual.ToString()))
				{
					return GearBoxConfig.GearBox_Manual;
				}
				
				if(gearBoxConfig.Equals(GearBoxConfig.GearBox_Automatic.ToString())) 
				{
					return GearBoxConfig.GearBox_Automatic;
				}
			}


			throw new Exception("GearBox Configuration does not exist");
		}	// end getGearBoxConfiguration()


		/// <summary>
		/// Parsed with Int32.Parse, so a decimal such as 5.0 throws, and a missing element gives 0.
		/// It does not limit how many ratios extractVehicle reads.
		/// </summary>
		private int getNoGears(XmlNode node)
		{
			String noGears;

			noGears = selectSingleNodeValue("gearbox/gears", node);

			if(noGears != null && !noGears.Equals(""))
			{
				return Int32.Parse(noGears);
			}

			return 0;
		}


		/// <summary>
		/// Builds the element name from the 1-based gear number; for example, gear 3 reads
		/// gearbox/gear-ratio-3. A missing ratio gives 0.
		/// </summary>
		private double getGearRatio(int gear, XmlNode node)
		{
			String gearRatio;
			String elementName; 

			elementName = "gear-ratio-" + gear.ToString();

			gearRatio =selectSingleNodeValue("gearbox/" + elementName, node);


			if(gearRatio != null && !gearRatio.Equals(""))
			{
				return Double.Parse(gearRatio);
			}

			return 0d;
		}

		private double getFinalDriveRatio(XmlNode node)
		{
			String axleRatio;

			axleRatio = selectSingleNodeValue("gearbox/axle-ratio", node);

			if(axleRatio != null && !axleRatio.Equals(""))
			{
				return Double.Parse(axleRatio);
			}

			return 0d;
		}	// end getFinalDriveRatio()


		private double getDragCoefficient(XmlNode node)
		{
			String dragCoeffValue;

			dragCoeffValue = selectSingleNodeValue("chassis/drag-coefficient", node);

			if(dragCoeffValue != null && !dragCoeffValue.Equals(""))
			{
				return Double.Parse(dragCoeffValue);
			}

			return 0d;
		}	// end getDragCoefficient()



		/// <summary>
		/// Accepts six names, each compared exactly with its DragCoefficientConfig member. The
		/// numeric drag-coefficient is read separately, and nothing here checks that the two agree.
		/// </summary>
		private DragCoefficientConfig getDragCoefficientType(XmlNode node)
		{
			String dragCoeffConfig;

			dragCoeffConfig = selectSingleNodeValue("chassis/drag-coefficient-type", node);

			if(dragCoeffConfig != null && !dragCoeffConfig.Equals(""))
			{
				if(dragCoeffConfig.Equals(DragCoefficientConfig.Low_Profile_Sports_Car.ToString()))
				{
					return DragCoefficientConfig.Low_Profile_Sports_Car;
				}
				
				if(dragCoeffConfig.Equals(DragCoefficientConfig.Typical_Older_Car.ToString())) 
				{
					return DragCoefficientConfig.Typical_Older_Car;
				}

				if(dragCoeffConfig.Equals(DragCoefficientConfig.Box_Car.ToString())) 
				{
					return DragCoefficientConfig.Box_Car;
				}

				if(dragCoeffConfig.Equals(DragCoefficientConfig.Modern_People_Carrier.ToString())) 
				{
					return DragCoefficientConfig.Modern_People_Carrier;
				}

				if(dragCoeffConfig.Equals(DragCoefficientConfig.Typical_Modern_Car.ToString())) 
				{
					return DragCoefficientConfig.Typical_Modern_Car;
				}

				if(dragCoeffConfig.Equals(DragCoefficientConfig.Sports_Car.ToString())) 
				{
					return DragCoefficientConfig.Sports_Car;
				}
			}

			throw new Exception("Drag Coefficient type does not exist");
		}	// end getDragCoefficientType()



		/// <summary>
		/// Front and rear wheel types are read from separate elements, and each must be one of the
		/// two WheelType names or extraction throws with a side-specific message.
		/// </summary>
		private WheelType getFrontWheelType(XmlNode node)
		{    
			String wheelType;

			wheelType = selectSingleNodeValue("wheels/front-wheel-type", node);

			if(wheelType != null && !wheelType.Equals(""))
			{
				if(wheelType.Equals(WheelType.Wheel_Alloy.ToString()))
				{
					return WheelType.Wheel_Alloy;
				}
				
				if(wheelType.Equals(WheelType.Wheel_Steel.ToString())) 
				{
					return WheelType.Wheel_Steel;
				}
			}

			throw new Exception("Front Wheel type does not exist");
		}	// end getFrontWheelType()



		private WheelType getRearWheelType(XmlNode node)
		{    
			String wheelType;

			wheelType = selectSingleNodeValue("wheels/rear-wheel-type", node);

			if(wheelType != null && !wheelType.Equals(""))
			{
				if(wheelType.Equals(WheelType.Wheel_Alloy.ToString()))
				{
					return WheelType.Wheel_Alloy;
				}
				
				if(wheelType.Equals(WheelType.Wheel_Steel.ToString())) 
				{
					return WheelType.Wheel_Steel;
				}
			}

			throw new Exception("Rear Wheel type does not exist");
		}	// end getRearWheelType()


		/// <summary>
		/// Accepts exactly the five TyreType member names checked below; the rear getter repeats
		/// the same checks on its own element.
		/// </summary>
		private TyreType getFrontTyreType(XmlNode node)
		{
			String tyreType;

			tyreType = selectSingleNodeValue("tyres/front-tyre-type", node);

			if(tyreType != null && !tyreType.Equals(""))
			{
				if(tyreType.Equals(TyreType.Tyre_Super_Sport.ToString()))
				{
					return TyreType.Tyre_Super_Sport;
				}
				
				if(tyreType.Equals(TyreType.Tyre_Sport.ToString())) 
				{
					return TyreType.Tyre_Sport;
				}

				if(tyreType.Equals(TyreType.Tyre_Track_Day.ToString())) 
				{
					return TyreType.Tyre_Track_Day;
				}

				if(tyreType.Equals(TyreType.Tyre_Race_Drag.ToString())) 
				{
					return TyreType.Tyre_Race_Drag;
				}

				if(tyreType.Equals(TyreType.Tyre_Road.ToString())) 
				{
					return TyreType.Tyre_Road;
				}
			}

			throw new Exception("Front Tyre type does not exist");
		}	// end getFrontTyreType()


		private TyreType getRearTyreType(XmlNode node)
		{
			String tyreType;

			tyreType = selectSingleNodeValue("tyres/rear-tyre-type", node);

			if(tyreType != null && !tyreType.Equals(""))
			{
				if(tyreType.Equals(TyreType.Tyre_Super_Sport.ToString()))
				{
					return TyreType.Tyre_Super_Sport;
				}
				
				if(tyreType.Equals(TyreType.Tyre_Sport.ToString())) 
				{
					return TyreType.Tyre_Sport;
				}

				if(tyreType.Equals(TyreType.Tyre_Track_Day.ToString())) 
				{
					return TyreType.Tyre_Track_Day;
				}

				if(tyreType.Equals(TyreType.Tyre_Race_Drag.ToString())) 
				{
					return TyreType.Tyre_Race_Drag;
				}

				if(tyreType.Equals(TyreType.Tyre_Road.ToString())) 
				{
					return TyreType.Tyre_Road;
				}
			}

			throw new Exception("Rear Tyre type does not exist");
		}	// end getRearTyreType()


		private double getFrontTyreTreadWidth(XmlNode node)
		{
			String treadWidth;

			treadWidth = selectSingleNodeValue("tyres/front-tyre-tread-width", node);

			if(treadWidth != null && !treadWidth.Equals(""))
			{
				return Double.Parse(treadWidth);
			}

			return 0d;
		}	// end getFrontTyreTreadWidth()


		private double getRearTyreTreadWidth(XmlNode node)
		{
			String treadWidth;

			treadWidth = selectSingleNodeValue("tyres/rear-tyre-tread-width", node);

			if(treadWidth != null && !treadWidth.Equals(""))
			{
				return Double.Parse(treadWidth);
			}

			return 0d;
		}


		private double getFrontTyreAspectRatio(XmlNode node)
		{
			String aspectRatio;

			aspectRatio = selectSingleNodeValue("tyres/front-tyre-aspect-ratio", node);

			if(aspectRatio != null && !aspectRatio.Equals(""))
			{
				return Double.Parse(aspectRatio);
			}

			return 0d;
		}	// end getFrontTyreAspectRatio()


		private double getRearTyreAspectRatio(XmlNode node)
		{
			String aspectRatio;

			aspectRatio = selectSingleNodeValue("tyres/rear-tyre-aspect-ratio", node);

			if(aspectRatio != null && !aspectRatio.Equals(""))
			{
				return Double.Parse(aspectRatio);
			}

			return 0d;
		}


		/// <summary>
		/// Rim diameters come from the wheels section, while tread width and aspect ratio come from
		/// tyres, matching how extractVehicle assigns them to the wheel and tyre objects.
		/// </summary>
		private double getFrontWheelRimDiameter(XmlNode node)
		{
			String rimDiameter;

			rimDiameter = selectSingleNodeValue("wheels/front-rim-diameter", node);

			if(rimDiameter != null && !rimDiameter.Equals(""))
			{
				return Double.Parse(rimDiameter);
			}

			return 0d;
		}


		private double getRearWheelRimDiameter(XmlNode node)
		{
			String rimDiameter;

			rimDiameter = selectSingleNodeValue("wheels/rear-rim-diameter", node);

			if(rimDiameter != null && !rimDiameter.Equals(""))
			{
				return Double.Parse(rimDiameter);
			}

			return 0d;
		}	// end getRearWheelRimDiameter()


		private double getLaunchSpeed(XmlNode node)
		{
			String launchSpeed;

			launchSpeed = selectSingleNodeValue("engine/launch-speed", node);

			if(launchSpeed != null && !launchSpeed.Equals(""))
			{
				return Double.Parse(launchSpeed);
			}

			return 0d;
		}	// end getLaunchSpeed()


		private double getRevLimiterCutInSpeed(XmlNode node)
		{
			String cutInSpeed;

			cutInSpeed = selectSingleNodeValue("engine/rev-limiter-cut-in", node);

			if(cutInSpeed != null && !cutInSpeed.Equals(""))
			{
				return Double.Parse(cutInSpeed);
			}

			return 0d;
		}	// end getRevLimiterCutInSpeed()



		private double getEngineSize(XmlNode node)
		{
			String engineSize;

			engineSize = selectSingleNodeValue("engine/engine-size", node);

			if(engineSize != null && !engineSize.Equals(""))
			{
				return Double.Parse(engineSize);
			}

			return 0d;
		}	// end getEngineSize()


		/// <summary>
		/// This count sizes the Stage array in extractVehicle: a missing element gives 0 and an
		/// empty array, and a negative number makes that allocation throw.
		/// </summary>
		private int getPowerAdderStages(XmlNode node)
		{
			String powerAdderStages;

			powerAdderStages = selectSingleNodeValue("engine/power-adder/stages", node);

			if(powerAdderStages != null && !powerAdderStages.Equals(""))
			{
				return Int32.Parse(powerAdderStages);
			}

			return 0;
		}


		private double getPowerAdderMass(XmlNode node)
		{
			String adderMass;

			adderMass = selectSingleNodeValue("engine/power-adder/mass", node);

			if(adderMass != null && !adderMass.Equals(""))
			{
				return Double.Parse(adderMass);
			}

			return 0d;
		}	// end getPowerAdderMass()


		/// <summary>
		/// Stage numbers are 1-based and go straight into the path; for example, stage 2 reads
		/// engine/power-adder/stage-2/kick-in-speed.
		/// </summary>
		private double getKickInSpeed(int stage, XmlNode node)
		{
			String kickInSpeed;

			// engine/power-adder/stage-x/kick-in-speed
			kickInSpeed = selectSingleNodeValue("engine/power-adder/stage-" + stage + "/kick-in-speed", node);

			if(kickInSpeed != null && !kickInSpeed.Equals(""))
			{
				return Double.Parse(kickInSpeed);
			}

			return 0d;
		}


		private double getIncreasePower(int stage, XmlNode node)
		{
			String increasePower;

			increasePower = selectSingleNodeValue("engine/power-adder/stage-" + stage + "/increase-power", node);

			if(increasePower != null && !increasePower.Equals(""))
			{
				return Double.Parse(increasePower);
			}

			return 0d;
		}


		/// <summary>
		/// Called with the environment node rather than a vehicle node, so the path is relative to
		/// /vr-project/environment.
		/// </summary>
		private double getRaceStartDelay(XmlNode node)
		{
			String startDelay;

			startDelay = selectSingleNodeValue("race/start-delay", node);

			if(startDelay != null && !startDelay.Equals(""))
			{
				return Double.Parse(startDelay);
			}

			return 0d;
		}



		private double getTrackSlopeAngle(XmlNode node)
		{
			String slopeAngle;

			slopeAngle = selectSingleNodeValue("race/track-slope-angle", node);

			if(slopeAngle != null && !slopeAngle.Equals(""))
			{
				return Double.Parse(slopeAngle);
			}

			return 0d;
		}


		/// <summary>
		/// Reads the environment's weather section; the engine's own air values come from
		/// engine/air-pressure and engine/air-temperature through separate getters.
		/// </summary>
		private double getAirPressure(XmlNode node)
		{
			String airPressure;

			airPressure = selectSingleNodeValue("weather/air-pressure", node);

			if(airPressure != null && !airPressure.Equals(""))
			{
				return Double.Parse(airPressure);
			}

			return 0d;
		}


		private double getAirTemperature(XmlNode node)
		{
			String airTemperature;

			airTemperature = selectSingleNodeValue("weather/air-temperature", node);

			if(airTemperature != null && !airTemperature.Equals(""))
			{
				return Double.Parse(airTemperature);
			}

			return 0d;
		}


		/// <summary>
		/// Exact match against three WeatherType names; anything else throws, which stops
		/// loadEnvironment before it assigns any property.
		/// </summary>
		private WeatherType getWeatherType(XmlNode node)
		{
			String weatherType;

			weatherType = selectSingleNodeValue("weather/weather-type", node);

			if(weatherType != null && !weatherType.Equals(""))
			{
				if(weatherType.Equals(WeatherType.Weather_Dry.ToString()))
				{
					return WeatherType.Weather_Dry;
				}
				
				if(weatherType.Equals(WeatherType.Weather_Wet.ToString())) 
				{
					return WeatherType.Weather_Wet;
				}

				if(weatherType.Equals(WeatherType.Weather_Damp.ToString())) 
				{
					return WeatherType.Weather_Damp;
				}
			}

			throw new Exception("Weather type does not exist");
		}	// end getWeatherType()



		/// <summary>
		/// Collects the speed child of every engine/data/value element, in document order. The
		/// three arrays are gathered independently, so a value element missing one child shifts the
		/// pairing. For example, with three values where the second lacks torque, speed has length
		/// 3 and torque length 2, and torque[1] belongs to the third value. An empty or unparsable
		/// entry throws here instead of becoming 0.
		/// </summary>
		private double[] getEngineSpeedData(XmlNode node)
		{
			double[] speedArray;

			XmlNodeList speedNodes = node.SelectNodes("engine/data/value/speed");

			int size = speedNodes.Count;

			speedArray = new double[size];

			int index = 0;
			foreach(XmlNode n in speedNodes)
			{
				speedArray[index] = Double.Parse(n.InnerText);
				index++;
			}

			return speedArray;
		}	// end getEngineSpeedData()


		/// <summary>
		/// Same collection as getEngineSpeedData, applied to torque children, with the same
		/// independent length.
		/// </summary>
		private double[] getEngineTorqueData(XmlNode node)
		{
			double[] torqueArray;

			XmlNodeList torqueNodes = node.SelectNodes("engine/data/value/torque");

			int size = torqueNodes.Count;

			torqueArray = new double[size];

			int index = 0;
			foreach(XmlNode n in torqueNodes)
			{
				torqueArray[index] = Double.Parse(n.InnerText);
				index++;
			}

			return torqueArray;
		}	// end getEngineTorqueData()


		/// <summary>
		/// Same collection again for power children.
		/// </summary>
		private double[] getEnginePowerData(XmlNode node)
		{
			double[] powerArray;

			XmlNodeList powerNodes = node.SelectNodes("engine/data/value/power");

			int size = powerNodes.Count;

			powerArray = new double[size];

			int index = 0;
			foreach(XmlNode n in powerNodes)
			{
				powerArray[index] = Double.Parse(n.InnerText);
				index++;
			}

			return powerArray;
		}	// end getEnginePowerData()



		/// <summary>
		/// Handle null returns from this.
		/// </summary>
		private String selectSingleNodeValue(String xpath)
		{
			// Same lookup as the two-argument overload, but the XPath is evaluated from the
			// document root instead of a given node.
			String value = null;

			XmlNode node = doc.SelectSingleNode(xpath);

			if(node != null)
			{
				XmlNodeReader nodeReader = new XmlNodeReader(node);

				while(nodeReader.Read())
				{
					value = nodeReader.ReadString();
					break;
				}
			}

			return value;
		}	// end selectSingleNodeValue()


		/// <summary>
		/// Returns the text of the first node that matches xpath relative to node, or null when
		/// nothing matches. Read moves the new reader onto the matched element, and ReadString then
		/// returns its text content, stopping at a child element or the end tag. An empty element
		/// gives an empty string, which callers treat like a missing one. The loop body runs at
		/// most once, and a null node throws at the first lookup.
		/// </summary>
		private String selectSingleNodeValue(String xpath, XmlNode node)
		{
			String value = null;

			XmlNode node2 = node.SelectSingleNode(xpath);

			if(node2 != null)
			{
				XmlNodeReader nodeReader = new XmlNodeReader(node2);

				while(nodeReader.Read())
				{
					value = nodeReader.ReadString();
					break;
				}
			}	// end if node null

			return value;
		}	// end selectSingleNodeValue()


		/// <summary>
		/// Builds one Vehicle from a vehicle element, whether player, opponent or comparison, by
		/// reading every value first and assigning them afterwards. Any throwing getter (drive,
		/// drag type, gearbox, wheel or tyre type, or a bad number) therefore abandons the vehicle
		/// before it is populated.
		/// </summary>
		private Vehicle extractVehicle(XmlNode node)
		{
			Vehicle vehicle = new Vehicle();


			// vehicle details:
			String manufacturer, model, year, comparisonText;
			DriveLineConfig driveLineConfig;

			// chasis:
			double mass, height, width, wheelbase, dragCoefficient;
			DragCoefficientConfig dragCoefficientType;
			double frontAxleWeightDist;

			// gearbox
			GearBoxConfig gearBoxConfig;
			int noGears;
			// Always seven slots, read from gear-ratio-1 to gear-ratio-7 whatever noGears says;
			// gears not listed stay 0.
			double[] gearRatios = new double[7];
			double finalDriveRatio;
			double gearShiftDelay;

			// wheels:
			WheelType frontWheelType, rearWheelType;
			double frontRimDiameter, rearRimDiameter;

			// tyres:
			TyreType frontTyreType, rearTyreType;
			double frontTreadWidth, rearTreadWidth;
			double frontAspectRatio, rearAspectRatio;

			//engine:
			double engineSize;
			double launchSpeed;
			double revLimiter;
			double engineAirPressure, engineAirTemperature;
			double[] speedData, torqueData, powerData;

			// power adder
			int powerAdderStages;
			double powerAdderMass;

			// power adder stages
			Stage[] stages;
			Stage stage = null;
			double kickInSpeed, increasePower;
			int kickInGear;
			double startPercent;
			double timeToMaxPower;



			// get details:

			// details:
			manufacturer = selectSingleNodeValue("details/manufacturer", node);
			model = selectSingleNodeValue("details/model", node);
			year = selectSingleNodeValue("details/year", node);
			comparisonText = selectSingleNodeValue("details/comparison-text", node);

			// chassis
			driveLineConfig = getDriveConfiguration(node);
			mass = getMass(node);
			height = getHeight(node);
			width = getWidth(node);
			wheelbase = getWheelbase(node);
			dragCoefficient = getDragCoefficient(node);
			dragCoefficientType = getDragCoefficientType(node);
			frontAxleWeightDist = getFrontAxleWeightDist(node);

			//Gearbox
			gearBoxConfig = getGearBoxConfiguration(node);
			noGears = getNoGears(node);

			for(int i=0; i<gearRatios.Length; i++)
			{
				int gear = i+1;
				gearRatios[i] = getGearRatio(gear, node);
			}

			finalDriveRatio = getFinalDriveRatio(node);
			gearShiftDelay = getGearShiftDelay(node);

			// wheels
			frontWheelType = getFrontWheelType(node);
			rearWheelType = getRearWheelType(node);
			frontRimDiameter = getFrontWheelRimDiameter(node);
			rearRimDiameter = getRearWheelRimDiameter(node);

			// tyres
			frontTyreType = getFrontTyreType(node);
			rearTyreType = getRearTyreType(node);
			frontTreadWidth = getFrontTyreTreadWidth(node);
			rearTreadWidth = getRearTyreTreadWidth(node);
			frontAspectRatio = getFrontTyreAspectRatio(node);
			rearAspectRatio = getRearTyreAspectRatio(node);

			// engine:
			engineSize = getEngineSize(node);
			launchSpeed = getLaunchSpeed(node);
			revLimiter = getRevLimiterCutInSpeed(node);
			engineAirPressure = getEngineAirPressure(node);
			engineAirTemperature = getEngineAirTemperature(node);

			// A zero engine air pressure or temperature, which is also what an absent element
			// yields, becomes Double.MinValue before it reaches PowerCorrection. This is the same
			// value Environment starts its air fields with.
			if(engineAirPressure == 0)
			{
				engineAirPressure = Double.MinValue;
			}

			if(engineAirTemperature == 0)
			{
				engineAirTemperature = Double.MinValue;
			}

			speedData = getEngineSpeedData(node);
			torqueData = getEngineTorqueData(node);
			powerData = getEnginePowerData(node);



			// power adder
			powerAdderStages = getPowerAdderStages(node);
			powerAdderMass = getPowerAdderMass(node);

			// get the stages
			stages = new Stage[powerAdderStages];

			for(int i=0; i<stages.Length; i++)
			{
				int kstage = i+1;

				kickInSpeed = getKickInSpeed(kstage, node);
				increasePower = getIncreasePower(kstage, node); 
				kickInGear = getKickInGear(kstage, node);
				startPercent = getStartPercent(kstage, node);
				// The five values feed the Stage constructor in the order gear, speed, power
				// increase, start percent, time to max power.
				timeToMaxPower = getTimeToMaxPower(kstage, node);
				// create new stage
				stage = new Stage(kickInGear, kickInSpeed, increasePower, startPercent, timeToMaxPower);

				//add to stages array
				stages[i] = stage;
			}




			// add them to the data model
			//  vehicle details:
			int tfield = 20;

			// Manufacturer and model are cut to their first 20 characters and year to 10, so a
			// 25-character model keeps 20. These three elements must be present, because a missing
			// one leaves a null string and reading its Length throws.
			if(manufacturer.Length > tfield)
			{
				vehicle.Manufacturer = manufacturer.Substring(0, tfield);
			}
			else
			{
				vehicle.Manufacturer = manufacturer;
			}

			if(model.Length > tfield)
			{
				vehicle.Model = model.Substring(0, tfield);
			}
			else
			{
				vehicle.Model = model;
			}

			if(year.Length > 10)
			{
				vehicle.Year = year.Substring(0, 10);
			}
			else
			{
				vehicle.Year = year;
			}

			// Stored without truncation; it may be null when the element is absent.
			vehicle.ComparisonText = comparisonText;

			//  chassis:
			vehicle.Chassis.DriveConfig = driveLineConfig;
			vehicle.Chassis.Mass = mass;
			vehicle.Chassis.Height = height;
			vehicle.Chassis.Width = width;
			vehicle.Chassis.Wheelbase = wheelbase;
			vehicle.Chassis.DragCoefficient = dragCoefficient;
			vehicle.Chassis.DragCoefficientType = dragCoefficientType;
			vehicle.Chassis.FrontAxleWeightDist = frontAxleWeightDist;

			// gearbox:
			vehicle.GearBox.GearBoxConfig = gearBoxConfig;
			vehicle.GearBox.Gears = noGears;
			vehicle.GearBox.GearRatios = gearRatios;
			vehicle.GearBox.FinalDriveRatio = finalDriveRatio;
			vehicle.GearBox.GearShiftDelay = gearShiftDelay;

			// wheels:
			vehicle.FrontWheel.RimDiameter = frontRimDiameter;
			vehicle.FrontWheel.WheelType = frontWheelType;
			vehicle.RearWheel.RimDiameter = rearRimDiameter;
			vehicle.RearWheel.WheelType = rearWheelType;

			// tyres:
			vehicle.FrontTyre.TyreType = frontTyreType;
			vehicle.FrontTyre.AspectRatio = frontAspectRatio;
			vehicle.FrontTyre.TreadWidth = frontTreadWidth;
			vehicle.RearTyre.TyreType = rearTyreType;
			vehicle.RearTyre.AspectRatio = rearAspectRatio;
			vehicle.RearTyre.TreadWidth = rearTreadWidth;

			// engine
			vehicle.Engine.EngineSize = engineSize;
			vehicle.Engine.RevLimiterCutInSpeed = revLimiter;
			vehicle.Engine.LauchSpeed = launchSpeed;

			vehicle.Engine.EngineData.speed = speedData;
			vehicle.Engine.EngineData.torque = torqueData;
			vehicle.Engine.EngineData.power = powerData;
			// Built from the engine-section air values after the zero-to-MinValue substitution;
			// the first argument is null here.
			vehicle.Engine.PowerCorrection = new PowerCorrection(null, engineAirTemperature, engineAirPressure);

			// power adder
			vehicle.PowerAdder.Mass = powerAdderMass;
			// NoStages matches the length of the Stages array, since both come from the same
			// parsed count.
			vehicle.PowerAdder.NoStages = powerAdderStages;
			vehicle.PowerAdder.Stages = stages;

			return vehicle;
		}	// end extractVehicle


		private double getEngineAirTemperature(XmlNode node)
		{
			String temperature;

			temperature = selectSingleNodeValue("engine/air-temperature", node);

			if(temperature != null && !temperature.Equals(""))
			{
				return Double.Parse(temperature);
			}

			return 0d;
		}	// end getEngineAirTemperature()


		private double getEngineAirPressure(XmlNode node)
		{
			String pressure;

			pressure = selectSingleNodeValue("engine/air-pressure", node);

			if(pressure != null && !pressure.Equals(""))
			{
				return Double.Parse(pressure);
			}

			return 0d;
		}	// end getEngineAirPressure()


		/// <summary>
		/// As with the other stage getters, the index is 1-based and a missing value gives 0.
		/// </summary>
		private double getTimeToMaxPower(int stageIndex, XmlNode node)
		{
			// engine/power-adder/stage-x/time-to-max-power
			String timeToMax;

			timeToMax = selectSingleNodeValue("engine/power-adder/stage-" + stageIndex + "/time-to-max-power", node);

			if(timeToMax != null && !timeToMax.Equals(""))
			{
				return Double.Parse(timeToMax);
			}

			return 0;
		}	// end getTimeToMaxPower()


		private double getStartPercent(int stageIndex, XmlNode node)
		{
			// engine/power-adder/stage-x/start-percent
			String startPercent;

			startPercent = selectSingleNodeValue("engine/power-adder/stage-" + stageIndex + "/start-percent", node);

			if(startPercent != null && !startPercent.Equals(""))
			{
				return Double.Parse(startPercent);
			}

			return 0;
		}	// end getStartPercent()


		/// <summary>
		/// Read from the gearbox section for GearBox.GearShiftDelay; a missing element gives 0.
		/// </summary>
		private double getGearShiftDelay(XmlNode node)
		{
			String shiftDelay;

			shiftDelay = selectSingleNodeValue("gearbox/gear-shift-delay", node);

			if(shiftDelay != null && !shiftDelay.Equals(""))
			{
				return Double.Parse(shiftDelay);
			}

			return 0d;
		}	// end getGearShiftDelay()


		/// <summary>
		/// Parsed as an integer, so a decimal gear number throws, and a missing element gives 0.
		/// </summary>
		private int getKickInGear(int stageIndex, XmlNode node)
		{
			String kickInGear;

			kickInGear = selectSingleNodeValue("engine/power-adder/stage-"+stageIndex+"/kick-in-gear", node);

			if(kickInGear != null && !kickInGear.Equals(""))
			{
				return Int32.Parse(kickInGear);
			}

			return 0;
		}	// end getKickInGear()
	}
}
