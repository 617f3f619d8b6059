/*
 * Holds two integers, pid and deadline, in the base class's keyed property store, each 0 until
 * set, and declares two integer constants.
 */
using GardeVio.PelteNo;

namespace GardeVio.PelteNo
{
	public class SmileObj : obtarix.framework.data.DependencyObject
	{
		public const int XUANCAI = 7;
		public const int MOFA = 8;
		
		public SmileObj () : base()
		{
		}
		
		public int pid {
			get { return ((int)GET("pid", 0)); }
			set { SET("pid", value); }
		}
		
		public int deadline {
			get { return ((int)GET("deadline", 0)); }
			set { SET("deadline", value); }
		}
		
	}
}
