/*
 * Keeps one working project: the vehicle, the environment, the opponents inside Race, the
 * comparisons and a report generator, plus where the project was loaded from and whether it has
 * unsaved changes. open and createFrom fill these from a VRProjectReader, and save hands the whole
 * object to a VRProjectWriter. validateProject checks the vehicle and the environment and throws
 * on the first bad value. Loading and saving reset Modified to false, and nothing here sets it to
 * true.
 */
using System;
using System.Collections;
using System.IO;
using OBTEDOR.SyvaLio.Car;
using OBTEDOR.SyvaLio.Report;

namespace OBTEDOR.SyvaLio
{
	public class Project
	{
        #region Fields

        public Vehicle Vehicle = new Vehicle();
        public Environment Environment = new Environment();
		public ReportGenerator Report = new ReportGenerator();
        public Race Race = new Race();
        public ArrayList Comparisons = new ArrayList();

		private VRProjectReader reader;
		private VRProjectWriter writer;
		private string fileName;
		private string fileExtension;
		private string filePath;
		private Boolean modified;

		#endregion

		public Boolean Modified
		{
			set{ modified = value; }
			get{ return modified; }
		}

		/// <summary>
		/// Only open sets this. createFrom clears it and save does not set it, so a project made by
		/// createFrom has no path.
		/// </summary>
		public String FilePath
		{
			get{ return filePath;}
		}

		public String FileName
		{
			get{ return fileName; }
			set{ fileName = value;}
		}

		public String FileExtension
		{
			get{ return fileExtension; }
		}

		/// <summary>
		/// Only .vrp and .xml extensions are accepted, in any case; a null or empty
		/// path does nothing. Any read failure is rethrown as a plain Exception carrying only the
		/// message.
		/// </summary>
		public void open(string filePath)
		{
			if(filePath!=null && !filePath.Equals(""))
			{
				string xmlExt = System.IO.Path.GetExtension(filePath);
				// This check sits outside the try block, so a wrong extension raises its own
				// message rather than the wrapped read error. A path with no extension also fails
				// here.
				if(xmlExt.Equals(".vrp", StringComparison.OrdinalIgnoreCase) || xmlExt.Equals(".xml", StringComparison.OrdinalIgnoreCase))
				{
					try
					{
						reader = new VRProjectReader(filePath);
					
						// These assignments run only after the reader has been built, so if
						// building it throws, the project keeps its previous contents.
						this.Vehicle	= reader.Vehicle;
                        this.Environment = reader.Environment;
                        this.Race.Opponents = reader.Opponents;
						this.Comparisons = reader.Comparisons;
						this.filePath = filePath;
						this.fileName = Path.GetFileNameWithoutExtension(filePath);
						this.fileExtension = Path.GetExtension(filePath);
						this.Modified = false;
					}
					catch(Exception e)
					{
						throw new Exception("Cannot read project file: " + e.Message );
					}
				}
				else
				{
					throw new Exception("Not a valid SyvaLio project file.");
				}
			}
		}

		public void createFrom( string _filePath)
		{
			if(_filePath!=null && !_filePath.Equals(""))
			{
				try
				{
					// Loads like open but accepts any extension, leaves Comparisons unchanged and
					// rethrows errors with only the bare message.
					reader = new VRProjectReader(_filePath);
					
					this.Vehicle	= reader.Vehicle;
                    this.Environment = reader.Environment;
                    this.Race.Opponents = reader.Opponents;
					this.filePath = null;
					this.fileName = Path.GetFileNameWithoutExtension(_filePath);
					this.fileExtension = Path.GetExtension(_filePath);
					this.Modified = false;
				}
				catch(Exception e)
				{
					throw new Exception( e.Message );
				}
			}
		}

		public void close()
		{
		}

		public void save(string url)
		{
			if(url!=null)
			{
				// The writer gets this project and the target path. url is not stored, so FilePath
				// stays as it was.
				writer = new VRProjectWriter( this, url);
				this.Modified = false;
			}
		}

		public void validateProject()
		{
			if(Vehicle!=null)
			{
				Vehicle.validateVehicle();
			}
            if (Environment != null)
            {
                validateEnvironment();
            }
		}

        /// <summary>
        /// Throws on the first failing check, in the order shown: a slope angle or start delay
        /// below 0, then an air pressure or temperature equal to -1. For example, a slope of 0
        /// passes.
        /// </summary>
        private void validateEnvironment()
        {
            if (Environment != null)
            {
                if (Environment.SlopeAngle < 0)
                {
                    throw new Exception("Track slope angle must be a positive numerical value.");
                }
                if (Environment.StartDelay < 0)
                {
                    throw new Exception("Race start delay must be a positive numerical value.");
                }
                if (Environment.AirPressure == -1)
                {
                    throw new Exception("Environment air pressure must be a positive numerical value.");
                }
                if (Environment.AirTemperature == -1)
                {
                    throw new Exception("Environment air temperature must be a positive numerical value.");
                }
            }
        }
	}
}
