using System;

// a C# method handed to the scripts that call back through a Boo.Lang.ICallable
[Serializable]
public class CallableMethod : Boo.Lang.ICallable
{
	private Delegate method;
	
	public CallableMethod (Delegate method)
	{
		this.method = method;
	}
	
	public virtual object Call (object[] args)
	{
		return method.DynamicInvoke(args);
	}
}
