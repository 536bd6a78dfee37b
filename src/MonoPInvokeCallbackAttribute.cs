/*
 * Attribute named as Mono's AOT toolchain expects for static methods that native code calls back
 * into; the constructor takes a delegate type and keeps nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
