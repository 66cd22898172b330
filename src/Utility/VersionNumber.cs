using System;

namespace Genesis.Utility
{
    public class VersionNumber : IComparable
	{
		#region Construction
		public VersionNumber(params int[] versionNumberParts)
		{
			int numParts = versionNumberParts.Length;
			if ( numParts > MaxNumParts )
				throw new ApplicationException(string.Format("Found {0} version number parts.  Only version numbers with 4 or less parts are allowed." , numParts));
			if ( numParts < 1 )
				throw new ApplicationException(string.Format("VersionNumber must have at least one part"));

			// Only the given parts are copied; the remaining slots keep their default of zero.
			Array.Copy(versionNumberParts , 0 , _versionNumberParts , 0 , numParts);

			string[] parts = new string[numParts];
			for ( int i = 0 ; i < numParts ; ++i )
				parts[i] = versionNumberParts[i].ToString();
			_versionString = string.Join("." , parts);
		}

		public VersionNumber(string versionString)
		{
			// "1.2.3.4.5" splits into five parts and is rejected. An empty string yields one empty
			// part, which fails to parse below.
			string[] parts = versionString.Split(separators);
			int numParts = parts.Length;
			if ( numParts > MaxNumParts )
				throw new ApplicationException(string.Format("Found {0} version number parts.  Only version numbers with 4 or less parts are allowed." , numParts));
			if ( numParts < 1 )
				throw new ApplicationException(string.Format("VersionNumber must have at least one part"));
			// Kept verbatim, so "1.02" prints as "1.02" while the minor part holds 2.
			_versionString = versionString;
			try
			{
				for ( int i = 0 ; i < numParts ; ++i )
					_versionNumberParts[i] = int.Parse(parts[i]);
			}
			catch ( Exception ex )
			{
				// Parse failures such as "1.x" are rethrown as ApplicationException, with the
				// original as the inner exception.
				throw new ApplicationException("Invalid version number string" , ex);
			}
		}
		#endregion Construction

		#region Properties
		/// <summary>
		/// These four properties return 0 for parts that were not supplied.
		/// </summary>
		public int MajorVersionNumber { get { return _versionNumberParts[MajorVersionIndex]; } }
		public int MinorVersionNumber { get { return _versionNumberParts[MinorVersionIndex]; } }
		public int BuildNumber { get { return _versionNumberParts[BuildIndex]; } }
		public int RevisionNumber { get { return _versionNumberParts[RevisionIndex]; } }
		#endregion Properties

		#region IComparable implementation

		public int CompareTo(object obj)
		{
			VersionNumber other = obj as VersionNumber;
			if ( other == null )
				throw new ApplicationException("Cannot compare a VersionNumber object to " + obj.GetType().ToString());

			int diff = 0;
			// Stops at the first differing slot. For 1.2.5 against 1.3, slot 0 gives 0 and slot 1
			// gives 2-3=-1, so the result is -1. Only the sign is meaningful.
			for ( int i = 0 ; i < MaxNumParts && diff == 0 ; ++i )
			{
				diff = _versionNumberParts[i] - other._versionNumberParts[i];
			}
			return diff;
		}

		#endregion //IComparable implementation

		#region Operators
		public static bool operator<(VersionNumber a , VersionNumber b)
		{
			return a.CompareTo(b) < 0;
		}

		public static bool operator>(VersionNumber a , VersionNumber b)
		{
			return a.CompareTo(b) > 0;
		}
		#endregion Operators

		#region Methods

		public override string ToString()
		{
			return _versionString;
		}

		#endregion Methods
		#region Private Members
		private static char[] separators = { '.' };
		string _versionString;
		int[] _versionNumberParts = new int[MaxNumParts];
		const int MaxNumParts = 4;
		const int MajorVersionIndex = 0;
		const int MinorVersionIndex = 1;
		const int BuildIndex = 2;
		const int RevisionIndex = 3;
		#endregion Private Members
	}
}
