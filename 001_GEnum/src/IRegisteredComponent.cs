/*
 * Implementers report a base class as a System.Type from one method.
 */
using System;

public interface IRegisteredComponent
{
	Type GetRegisteredComponentBaseClassType();
}
