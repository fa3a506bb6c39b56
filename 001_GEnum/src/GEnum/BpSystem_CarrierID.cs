/*
 * Carrier codes use explicit, sparse values (10–12, 30–32, 40, 100), with NotDefined at -1.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum BpSystem_CarrierID
	{
		NotDefined = -1,
		Android_Tstore = 10,
		Android_Olleh,
		Android_OZ,
		IOS_AppStore = 30,
		Android_Google,
		Android_Nstore,
		Android_Cayenne = 40,
		Android_Fareastone = 100
	}
}
