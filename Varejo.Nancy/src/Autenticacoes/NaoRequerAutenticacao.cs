/*
 * Marker attribute for classes, allowed once per class, with no data of its own.
 */
using Nancy;
using System;

namespace Varejo.Nancy.Autenticacoes {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class NaoRequerAutenticacao : Attribute {}
}
