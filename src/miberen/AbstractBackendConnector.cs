using System;
using System.Collections.Generic;

using UnityEngine;

namespace miberen
{

	/// <summary>
	/// Base for platform backend modules. It holds the identity strings set at construction, and
	/// subclasses implement the create, init and dispose lifecycle.
	/// </summary>
	public abstract class AbstractBackendConnector
	{
		public string ModuleIdentifier { get; private set; }
		public string ModuleType { get; private set; }	
		public string ModuleClass { get; private set; }		

        #region Constructor

		/// <summary>	
		/// Constructs a backend connector.
		/// </summary>
		/// <param name='moduleIdentifier'>
		/// Used to identify the module.
		/// </param>
		/// <param name='moduleType'>
		/// Type of the module - possible entries are:
		/// 	"info"
		/// 	"AdColony"
		/// </param>
		/// <param name='moduleClass'>
		/// Normally the same value as the moduleType.
		/// For modules derived from a super class, this will contain the information needed to create the 
		/// class in the target platforms.
		/// </param>
		public AbstractBackendConnector(string moduleIdentifier, string moduleType, string moduleClass)
		{
			ModuleIdentifier = moduleIdentifier;
			ModuleType = moduleType;
			ModuleClass = moduleClass;
		}
        #endregion

		public abstract bool Create();
		public abstract void Init();
		public abstract void Dispose();

		/// <summary>
		/// Converts a <see cref="System.Collections.Generic.Dictionary`2" /> into a Java version of a
		/// HashMap.
		/// </summary>
		/// <returns>Java wrapped HashMap representing the same values as the dictionary.</returns>
		/// <param name="data"><see cref="System.Collections.Generic.Dictionary`2" /> that will be 
		/// converted into a Java HashMap.</param>
		protected AndroidJavaObject convertDictionary(Dictionary<string, string> data)
		{
			// The caller owns the returned HashMap and must dispose it when done.
			AndroidJavaObject resultJavaHashMap = new AndroidJavaObject("java.util.HashMap");
			// The put method id is looked up once and reused for every entry, rather than once per
			// pair.
			IntPtr methodIdHashMapPut = AndroidJNIHelper.GetMethodID(
					resultJavaHashMap.GetRawClass(),
					"put",
					"(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;"
			);

			// The argument array is reused for each entry; its slots are overwritten before every
			// put call.
			object[] kAndVArguments = new object[2];
			foreach(KeyValuePair<string, string> kvp in data)
			{
				// The Java key and value wrappers are disposed after each put; the HashMap keeps
				// its own Java references, so the stored entries stay valid.
				using(AndroidJavaObject javaKey = new AndroidJavaObject("java.lang.String", kvp.Key))
				using(AndroidJavaObject javaValue = new AndroidJavaObject("java.lang.String", kvp.Value))
				{
					kAndVArguments[0] = javaKey;
					kAndVArguments[1] = javaValue;

					AndroidJNI.CallObjectMethod(resultJavaHashMap.GetRawObject(),
					                            methodIdHashMapPut,
					                            AndroidJNIHelper.CreateJNIArgArray(kAndVArguments));
				}
			}

			return resultJavaHashMap;
		}
    }
}
