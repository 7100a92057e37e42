using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace OBTEDOR.SyvaLio.VREngine
{
	/// <summary>
	/// Base class for use with the Factory pattern implementation for extending the VR program
	/// This reads in the engine's parameters from a file
	/// </summary>
	public class BaseFileReader
	{
		private double[] arrSpeed;
		private double[] arrPower;
		private double[] arrTorque;
		/// <summary>
		/// NaN marks temperature and pressure as not yet read from a file.
		/// </summary>
		private double temperature_c = double.NaN;
		private double pressure_pa = double.NaN;

		protected string fileExtension = string.Empty;
		protected string typeName = string.Empty;

		public BaseFileReader()
		{
			// Calls a virtual method from the constructor, so an override runs before the derived
			// class's own constructor body and field initializers set in it.
			SetupFileReader();
		}

		public virtual bool IsFileReader
		{
			get { return false; }
		}

		protected virtual void SetupFileReader()
		{
			typeName		= "All Files";
			fileExtension	= "*.*";
		}

		public virtual void ReadFile(string fileName)
		{
			// Derived readers must override this to fill the speed, power, torque, pressure and
			// temperature values.
			throw new Exception("BaseFileReader cannot be used directly, " + 
				"it must be extended to provide specific functionality.");
		}

		public string GetTypeName()
		{
			return typeName;
		}

		public string GetFileExtension()
		{
			return fileExtension;
		}

		public double Pressure
		{
			get { return pressure_pa; }
			set { pressure_pa = value; }
		}

		public double Temperature
		{
			get { return temperature_c; }
			set { temperature_c = value; }
		}

		public double[] EngineSpeed
		{
			get { return arrSpeed; }
			set { arrSpeed = value; }
		}

		public double[] EnginePower
		{
			get { return arrPower; }
			set { arrPower = value; }
		}

		public double[] EngineTorque
		{
			get { return arrTorque; }
			set { arrTorque = value; }
		}

		public override string ToString()
		{
			return GetTypeName();
		}

        /// <summary>
        /// This function is used by the class to set the initial value
        /// for the image.
        /// </summary>
        /// <returns>Image that was found in the dll</returns>
        public System.Drawing.Image GetImageValue()
        {
            

            System.Drawing.Image imageValue = null;
            // Looks in the assembly that declares the runtime subclass, so each derived reader
            // finds its own embedded image rather than this base assembly's.
            Assembly assem = Assembly.GetAssembly(this.GetType());

            string[] arrResources = assem.GetManifestResourceNames();

            //loop through and attempt to find it
            foreach(string strResource in arrResources) 
            {
                // Resources that are not images make Image.FromStream throw; the loop closes their
                // streams, skips them and keeps the first one that decodes, or returns null if none
                // does.
                Stream file = null;
                try
                {
                    file = assem.GetManifestResourceStream(strResource);
                    imageValue = Image.FromStream(file);
                }
                catch(Exception error)
                {
                    if (file != null)
                    {
                        file.Close();
                    }
                    string strMessage = error.Message;
                    //just fall through
                    continue;
                }
                // Reached only after a successful decode, so later resources are never tried.
                break;
            }

            return imageValue;
        }
	}
}
