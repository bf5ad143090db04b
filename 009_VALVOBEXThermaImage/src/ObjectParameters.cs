namespace VALVOBEX.Therma.Image
{
	/// <summary>
	/// Summary description for ObjectParameters.
	/// </summary>
	public class ObjectParameters
	{
		//Private fields
		private double emis;
		private double distance;
		private double relHum;
		private double reflTemp;
		private double atmTemp;

		//Fields with ranges
		public double minEmis;
		/// <summary>
		/// The min and max range fields are public and set by callers. The setters below never read
		/// them, so Emis and the other values are not clamped to these ranges.
		/// </summary>
		public double maxEmis;

		public double minDistance;
		public double maxDistance;

		public double minRelHum;
		public double maxRelHum;

		public double minReflTemp;
		public double maxReflTemp;

		public double minAtmTemp;
		public double maxAtmTemp;

		//Units
		private string tempUnit;
		private string distUnit;

		/// <summary>
		/// Initializes a new instance of the VALVOBEX.Therma.Image ObjectParameters class.
		/// </summary>
		public ObjectParameters() {}
        
		//Property definitions
		/// <summary>
		/// Gets or sets the emissivity.
		/// </summary>
		public double Emis
		{
			// Every property is a plain store without checks. A new instance holds 0.0 for each
			// number and null for TempUnit and DistUnit.
			get {return this.emis;}
			set {this.emis = value;}
		}

		/// <summary>
		/// Gets or sets the distance from the camera to the measured object.
		/// </summary>
		public double Distance
		{
			get {return this.distance;}
			set {this.distance = value;}
		}

		/// <summary>
		/// Gets or sets the relative humidity.
		/// </summary>
		public double RelHum
		{
			get {return this.relHum;}
			set {this.relHum = value;}
		}

		/// <summary>
		/// Gets or sets the reflected temperature.
		/// </summary>
		public double ReflTemp
		{
			get {return this.reflTemp;}
			set {this.reflTemp = value;}
		}

		/// <summary>
		/// Gets or sets the atmospheric temperature.
		/// </summary>
		public double AtmTemp
		{
			get {return this.atmTemp;}
			set {this.atmTemp = value;}
		}

		/// <summary>
		/// Gets or sets the temperature unit.
		/// </summary>
		public string TempUnit
		{
			get {return this.tempUnit;}
			set {this.tempUnit = value;}
		}

		/// <summary>
		/// Gets or sets the distance unit.
		/// </summary>
		public string DistUnit
		{
			get {return this.distUnit;}
			set {this.distUnit = value;}
		}
	}
}
