namespace BrilaLix.renviNo
{
	/// <summary>
	/// Build identity strings; STRING is a four-part dotted version number.
	/// </summary>
	public class Version
	{
		public const string STRING    = "0.8.12.3122";
		public const string COMPANY   = "DalneRio Systems, Inc.";
		public const string OEM       = "BrilaLix";
		public const string PRODUCT   = "BrilaLix";
		public const string COPYRIGHT = "Copyright 2011 DalneRio Systems, Inc.  All Rights Reserved.";
	}
}
