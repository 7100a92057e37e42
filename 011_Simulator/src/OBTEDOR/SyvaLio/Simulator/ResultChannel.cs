using System;


namespace OBTEDOR.SyvaLio.Simulator
{
	/// <summary>
	/// ResultChannel class for representing individual result channels within a ResultSet
	/// calculated by the Simulation class.
	/// </summary>
	public class ResultChannel
	{
		private string sName;
		private string sDescription;
		private string sUnit;
		private double[] sData;

		/// <summary>
		/// The default constructor leaves Data null, although the Data setter never allows null.
		/// Check Data before using it.
		/// </summary>
		public ResultChannel()
		{
			sName = "";
			sDescription = "";
			sUnit = "No Units";
			sData = null;
		}

		/// <summary>
		/// Each value goes through its property setter, so a null argument throws
		/// ArgumentNullException.
		/// </summary>
		public ResultChannel(string name, string description, string units, double[] data)
		{
            Name = name;
            Description = description;
            Units = units;
            Data = data;
		}

		/// <summary>
		/// The name of the result set, and must not be null.
		/// </summary>
		public string Name
		{
			get{return sName;}
			set
			{
                if (value == null)
					throw new ArgumentNullException("Name", "Channel Name cannot be null.");
				sName = value;
			}
		}
		/// <summary>
		/// Description of the extra channel, must not be null and cannot be null.
		/// </summary>
		public string Description
		{
			get{return sDescription;}
			set
			{
				if (value == null)
					throw new ArgumentNullException("Description", "Channel Description cannot be null.");
				sDescription = value;
			}
		}
		/// <summary>
		/// The Units for the channel. Must not be null.
		/// </summary>
		public string Units
		{
			get{return sUnit;}
			set
			{
				if (value == null)
					throw new ArgumentNullException("Units", "Channel Units cannot be null.");
				sUnit = value;
			}
		}
		/// <summary>
		/// Get or sets the data channel itself. Must not be null.
		/// </summary>
		public double[] Data
		{
			get{return sData;}
			set
			{
				if (value == null)
					throw new ArgumentNullException("Data", "Channel Data cannot be null.");
				// The array reference is stored as given, so changes the caller makes later are
				// visible here.
				sData = value;
			}
		}

	}
}
