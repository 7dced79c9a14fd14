/*
 * Holds an Entidade, a date range and the SomenteStoque flag together as one parameter object.
 */
using System;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Sped.Repositories
{
	class Parametros
	{
		public Entidade Entidade { get; set; }
		public DateTime DataInicial { get; set; }
		public DateTime DataFinal { get; set; }
		public bool SomenteStoque { get; set; }
	}
}
