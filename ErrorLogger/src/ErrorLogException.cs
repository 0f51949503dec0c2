/*
 * Declares the exception type ErrorLog uses to wrap a caller's message around an optional inner
 * exception.
 */
using System;

namespace ErrorLogger
{
	public class ErrorLogException : ApplicationException
	{
		public ErrorLogException() : base() { }
		public ErrorLogException(string message) : base(message) { }
		public ErrorLogException(string message, Exception inner) : base(message, inner) { }
	}
}
