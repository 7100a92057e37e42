/*
 * Writes a vehicle's specification and simulation figures as a JavaScript file of var assignments,
 * vehicle.js, in the temp folder under a given path. generateReportData does all the work in one
 * pass: text fields go through escapeJsString, numbers are written in their default string form,
 * and missing results become "n.a.". Company details come from static fields shared by every
 * instance. The image size limits come from a VRConfig created when the generator is constructed.
 */
using System;
using OBTEDOR.SyvaLio.Car;
using OBTEDOR.SyvaLio.Report;
using OBTEDOR.SyvaLio.Simulator;
using System.IO;
using System.Text;
using OBTEDOR.SyvaLio.Utilities;

namespace OBTEDOR.SyvaLio.Report
{
	public class ReportGenerator
	{
		#region Fields

		private string jScriptFile = "vehicle.js";

		private string path;

		private VRConfig config = VRConfig.Create();
		/// <summary>
		/// These fields are static, so one setting applies to every generator. A null value is
		/// written as the JavaScript null literal rather than as a string.
		/// </summary>
		public static string CompanyImageUrl;
		public static string CompanyDescription;
		public static string CompanyName;
		public static bool AllowImage = false;
		public static bool AllowDescription = false;
		
		/// <summary>
		/// Set by each generateReportData call, even when that call then writes nothing.
		/// </summary>
		private Vehicle vehicle;


		#endregion
		#region Methods

		public ReportGenerator()
		{
		}

		public string ReportPath 
		{
			set{ path = value; }
			get{ return path; }
		}

		private static string escapeJsString(object value)
		{
			string text = Convert.ToString(value);
			StringBuilder sb = new StringBuilder(text.Length);
			foreach(char c in text)
			{
				if(c=='\\' || c=='"' || c=='\'' || c=='<' || c=='>' || c=='&' || c < ' ' || c=='\u2028' || c=='\u2029')
				{
					sb.AppendFormat("\\u{0:x4}", (int)c);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes nothing when either argument is null. StreamWriter creates or overwrites the file
		/// and throws if the temp folder does not exist. The using block closes the file even when
		/// a property access throws partway through.
		/// </summary>
		public void generateReportData(Vehicle _vehicle, string _path)
		{
			vehicle = _vehicle;
			path = _path;

			if(_vehicle!=null && _path!=null)
			{
				using (TextWriter tw = new StreamWriter(_path + "\\temp\\" + jScriptFile))
				{
					TextWriter tr = tw;
			
					tr.WriteLine("var version = \"1.0.11082006\";");
					tr.WriteLine("var description = \"" + escapeJsString(_vehicle.Description) + "\";");
					tr.WriteLine("var manufacturer = \"" + escapeJsString(_vehicle.Manufacturer) + "\";");
					tr.WriteLine("var model = \"" + escapeJsString(_vehicle.Model) + "\";");
					tr.WriteLine("var year = \"" + escapeJsString(_vehicle.Year) + "\";");

					// Numbers are joined in using the current culture's default format, so in some
					// cultures the decimal separator is a comma.
					tr.WriteLine("var height = \"" + _vehicle.Chassis.Height + "\";");
					tr.WriteLine("var width = \"" + _vehicle.Chassis.Width + "\";");
					tr.WriteLine("var mass = \"" + _vehicle.Chassis.Mass + "\";");
					tr.WriteLine("var driveLineType = \"" + DriveLineConfigHelper.getName(_vehicle.Chassis.DriveConfig) + "\";");
					tr.WriteLine("var frontAxleWeightDist = \"" + _vehicle.Chassis.FrontAxleWeightDist + "\";");
					// Reads the same object as _vehicle, so a front share of 55 gives a rear share
					// of 45.
					double rearWeightDist = 100 - vehicle.Chassis.FrontAxleWeightDist;
					tr.WriteLine("var rearAxleWeightDist = \"" + rearWeightDist + "\";");
					tr.WriteLine("var wheelbase = \"" + _vehicle.Chassis.Wheelbase + "\";");
					tr.WriteLine("var dragCoefficient = \"" + _vehicle.Chassis.DragCoefficient + "\";"); 
		
					tr.WriteLine("var transmissionType = \"" + GearBoxConfigHelper.getName(_vehicle.GearBox.GearBoxConfig) + "\";");
					tr.WriteLine("var noGears = \"" + _vehicle.GearBox.Gears + "\";");
					// Seven ratios are always written. getGearRatio returns 0 for gears past the
					// stored array, so a three-gear box shows 0.00 for gears 4 to 7.
					tr.WriteLine("var gear1Ratio = \"" + String.Format("{0:F2}",_vehicle.GearBox.getGearRatio( 1 ) ) + "\";");
					tr.WriteLine("var gear2Ratio = \"" + String.Format("{0:F2}",_vehicle.GearBox.getGearRatio( 2 ) ) + "\";");
					tr.WriteLine("var gear3Ratio = \"" + String.Format("{0:F2}",_vehicle.GearBox.getGearRatio( 3 ) ) + "\";");
					tr.WriteLine("var gear4Ratio = \"" + String.Format("{0:F2}",_vehicle.GearBox.getGearRatio( 4 ) ) + "\";");
					tr.WriteLine("var gear5Ratio = \"" + String.Format("{0:F2}",_vehicle.GearBox.getGearRatio( 5 ) ) + "\";");
					tr.WriteLine("var gear6Ratio = \"" + String.Format("{0:F2}",_vehicle.GearBox.getGearRatio( 6 ) ) + "\";");
					tr.WriteLine("var gear7Ratio = \"" + String.Format("{0:F2}",_vehicle.GearBox.getGearRatio( 7 ) ) + "\";");
					tr.WriteLine("var finalDriveRatio = \"" + String.Format("{0:F2}",vehicle.GearBox.FinalDriveRatio) + "\";");

					tr.WriteLine("var frontWheelType = \"" + WheelTypeHelper.getName(_vehicle.FrontWheel.WheelType) + "\";");
					tr.WriteLine("var rearWheelType = \"" + WheelTypeHelper.getName(_vehicle.RearWheel.WheelType) + "\";");
					tr.WriteLine("var frontRimDiameter = \"" + _vehicle.FrontWheel.RimDiameter + "\";");
					tr.WriteLine("var rearRimDiameter = \"" + _vehicle.RearWheel.RimDiameter + "\";");

					tr.WriteLine("var frontTyreType = \"" + TyreTypeHelper.getName(_vehicle.FrontTyre.TyreType) + "\";");
					tr.WriteLine("var rearTyreType = \"" + TyreTypeHelper.getName(_vehicle.RearTyre.TyreType) + "\";"); 
					tr.WriteLine("var frontTyreTreadWidth = \"" + _vehicle.FrontTyre.TreadWidth + "\";");
					tr.WriteLine("var rearTyreTreadWidth = \"" + _vehicle.RearTyre.TreadWidth + "\";"); 
					tr.WriteLine("var frontTyreAspectRatio = \"" + _vehicle.FrontTyre.AspectRatio + "\";");
					tr.WriteLine("var rearTyreAspectRatio = \"" + _vehicle.RearTyre.AspectRatio + "\";");
			
					tr.WriteLine("var engineSize = \"" + _vehicle.Engine.EngineSize + "\";");
					tr.WriteLine("var launchSpeed = \"" + _vehicle.Engine.LauchSpeed + "\";");
					tr.WriteLine("var revLimiterCutInSpeed = \"" + _vehicle.Engine.RevLimiterCutInSpeed + "\";");

					// Each figure defaults to "n.a." and is replaced only when its value is above
					// 0.
					string bhp = "n.a.";
					string topSpeed = "n.a.";
					string torque = "n.a.";
					string mph60 = "n.a.";
					string mph100 = "n.a.";
					string mphMax = "n.a.";
					string time60ft = "n.a.";
					string timeQuarterMile = "n.a.";
					string timeOnekm = "n.a.";
					string bhpRPM = "n.a.";
					string torqueRPM = "n.a.";
		
					// get the results from the vehicle
					double pwr=0;
					double tSpeed=0;
					double trq=0;
					double t60mph=0;
					double t100mph=0;
					double tMaxMph=0;
					double t60ft=0;
					double tQMile=0;
					double t1000m=0;
					double pwr_rpm = 0;
					double trq_rpm = 0;

					// If we have not got any results for this vehicle yet then use a default card of 0
					if(vehicle.SimResults!=null) 
					{
						pwr		= _vehicle.SimResults.MaxPower_bhp;
						tSpeed	= _vehicle.SimResults.TopSpeed_mph;
						trq		= _vehicle.SimResults.MaxTorque_Nm;
						t60mph	= _vehicle.SimResults.ZeroTo60mph_s;
						t100mph	= _vehicle.SimResults.ZeroTo100mph_s;
						tMaxMph	= _vehicle.SimResults.ZeroToMaxSpeed_s;
						t60ft	= _vehicle.SimResults.ZeroTo60ft_s;
						tQMile	= _vehicle.SimResults.ZeroToQuarterMile_s;
						t1000m	= _vehicle.SimResults.ZeroTo1000m_s;
						
			
						// Replaces the peak power and torque taken from SimResults with the
						// simulator's own maxima, which also supply the rpm at which each occurs.
						vehicle.sim.extractMaximumPower_bhp(out pwr, out pwr_rpm);
						vehicle.sim.extractMaximumTorque_Nm(out trq, out trq_rpm);
					}

					// Power, speed and torque are rounded to whole numbers with F0, so 245.6
					// becomes 246. Times keep two decimals with F2, so 4.567 becomes 4.57.
					if(pwr>0) 
					{
						bhp = String.Format("{0:F0}",pwr);
					}
					if(tSpeed>0) 
					{
						topSpeed = String.Format("{0:F0}",tSpeed);
					}
					if(trq >0)
					{
						torque = String.Format("{0:F0}",trq);
					}
					if(t60mph>0) 
					{
						mph60 = String.Format("{0:F2}",t60mph);
					}
					if(t100mph>0)
					{
						mph100 = String.Format("{0:F2}",t100mph);
					}
					if(tMaxMph>0)
					{
						mphMax = String.Format("{0:F2}",tMaxMph);
					}
					if(t60ft>0)
					{
						time60ft = String.Format("{0:F2}",t60ft);
					}
					if(tQMile>0)
					{
						timeQuarterMile = String.Format("{0:F2}",tQMile);
					}
					if(t1000m>0)
					{
						timeOnekm = String.Format("{0:F2}",t1000m);
					}
					// The rpm values use the plain default format, with no rounding.
					if(trq_rpm>0)
					{
						torqueRPM = String.Format("{0}",trq_rpm);
					}
					if(pwr_rpm>0)
					{
						bhpRPM = String.Format("{0}",pwr_rpm);
					}


					tr.WriteLine("var maxPower_bhp = \"" + bhp + "\";");
					tr.WriteLine("var topSpeed_mph = \"" + topSpeed + "\";");
					tr.WriteLine("var maxTorque_nm = \"" + torque + "\";");
					tr.WriteLine("var time60mph_s = \"" + mph60 + "\";");
					tr.WriteLine("var time100mph_s = \"" + mph100 + "\";");
					tr.WriteLine("var timeMaxmph_s = \"" + mphMax + "\";");
					tr.WriteLine("var time60ft_s = \"" + time60ft + "\";");
					tr.WriteLine("var timeQuarterMile_s = \"" + timeQuarterMile + "\";");
					tr.WriteLine("var timeOnekm_s = \"" + timeOnekm + "\";");
					tr.WriteLine("var maxPower_rpm = \"" + bhpRPM + "\";");
					tr.WriteLine("var maxTorque_rpm = \"" + torqueRPM + "\";");


					if(CompanyName==null)
					{
						tr.WriteLine("var companyname = null;");
					}
					else
					{
						tr.WriteLine("var companyname = \"" + escapeJsString(CompanyName) + "\";");
					}
					if(CompanyDescription==null)
					{
						tr.WriteLine("var companydescription = null;");
					}
					else
					{
						tr.WriteLine("var companydescription = \"" + escapeJsString(CompanyDescription) + "\";");
					}
					if(CompanyImageUrl==null)
					{
						tr.WriteLine("var companyimage = null;");
					}
					else
					{
						tr.WriteLine("var companyimage = \"" + escapeJsString(CompanyImageUrl) + "\";");
					}
					// Caps the configured image size at 150 high by 300 wide: a height of 200 is
					// written as 150, while a height of 120 is written unchanged.
					if(config.ImageHeight > 150) 
					{
						tr.WriteLine("var imageheight = \"150\";");
					}
					else
					{
						tr.WriteLine("var imageheight = \"" + config.ImageHeight + "\";");
					}
					if(config.ImageWidth > 300)
					{
						tr.WriteLine("var imagewidth = \"300\";");
					}
					else
					{
						tr.WriteLine("var imagewidth = \"" + config.ImageWidth + "\";");
					}
				}
			}
		}
		#endregion #Methods
	}
}
