using System;
using System.Collections.Generic;

namespace galrerel
{
	/// <summary>
	/// Utility class
	/// </summary>
	public class Utility
	{
		
		public Utility()
		{
		}

		/// <summary>
		/// Gets a string property
		/// </summary>
		/// <param name='propertyName'>
		/// The name of the property. 
		/// </param>
		/// <param name='data'>
		/// The dictionary containing all data
		/// </param>
		/// <param name='defaultValue'>
		/// The default value to return if the dictionary doesn't contain an entry with key propertyName.
		/// </param>
		public static string GetStringProperty(string propertyName, Dictionary<string,string> data, string defaultValue)
		{
			// Result is always null here, so the first check always performs the dictionary
			// lookup.
			String result = null;
			
			if(result == null)
			{
				// A missing key leaves result null, and the default is then returned. A present
				// key whose value is null also falls back to the default.
				data.TryGetValue(propertyName,out result);
			}
			
			if(result == null)
			{
				result = defaultValue;
			}
			
			return result;
		}

		/// <summary>
		/// Gets an integer property
		/// </summary>
		/// <param name='propertyName'>
		/// The name of the property. 
		/// </param>
		/// <param name='data'>
		/// The dictionary containing all data
		/// </param>
		/// <param name='defaultValue'>
		/// The default value to return if the dictionary doesn't contain an entry with key propertyName, or the value is not convertible to an integer.
		/// </param>
		public static int GetIntegerProperty(string propertyName, Dictionary<string,string> data, int defaultValue)
		{
			// Missing keys and unparsable values both return the default; for example "12" gives
			// 12, while "abc" or "3.5" give the default.
			String stringValue = GetStringProperty(propertyName, data, null);
			
			if(stringValue == null)
			{
				return defaultValue;
			}

			int value = 0;
			try
			{
				value = Convert.ToInt32(stringValue);
			}
			catch(Exception) 
			{
				value = defaultValue;
			}
			
			return value;
		}

		/// <summary>
		/// Gets a float property
		/// </summary>
		/// <param name='propertyName'>
		/// The name of the property. 
		/// </param>
		/// <param name='data'>
		/// The dictionary containing all data
		/// </param>
		/// <param name='defaultValue'>
		/// The default value to return if the dictionary doesn't contain an entry with key propertyName, or the value is not convertible to a float.
		/// </param>
		public static float GetFloatProperty(string propertyName, Dictionary<string,string> data, float defaultValue)
		{
			String stringValue = GetStringProperty(propertyName, data, null);
			
			if(stringValue == null)
			{
				return defaultValue;
			}

			float value = 0;
			try
			{
				// The invariant culture reads "1.5" alike under every locale.
				value = Convert.ToSingle(stringValue, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch(Exception) 
			{
				value = defaultValue;
			}
			
			return value;
		}


		/// <summary>
		/// Gets a boolean property
		/// </summary>
		/// <param name='propertyName'>
		/// The name of the property. 
		/// </param>
		/// <param name='data'>
		/// The dictionary containing all data
		/// </param>
		/// <param name='defaultValue'>
		/// The default value to return if the dictionary doesn't contain an entry with key propertyName, or the value is not convertible to a boolean.
		/// </param>
		public static bool GetBooleanProperty(string propertyName, Dictionary<string,string> data, bool defaultValue)
		{
			string stringValue = GetStringProperty(propertyName, data, null);
			
			if(stringValue == null)
			{
				return defaultValue;
			}

			bool value = false;
			try
			{
				// Convert.ToBoolean accepts only "True" or "False", ignoring case and surrounding
				// whitespace; "1" or "yes" fall back to the default.
				value = Convert.ToBoolean(stringValue);
			}
			catch(Exception) 
			{
				value = defaultValue;
			}
			
			return value;
		}
	}
}
