/*
 * Library exception whose wrapping form appends the inner error's method and message, then echoes
 * the same text to Trc.Output.
 */
using System;

namespace Welteria.Tools {
	public class ToolsException:Exception {

		public ToolsException(string message):base(message) {}

		public ToolsException(string message, Exception e):base(message+"\r\n---\r\n"+e.TargetSite+"\r\n"+e.Message) {
			Trc.Output(message + "\r\n---\r\n" + e.TargetSite + "\r\n" + e.Message );
		}
	}
}
