/*
 * Holds the filters ServiceSiscoserv passes to the repository's note and order queries: the
 * entity, a date range, a partner code and the lot type.
 */
using Obberel.DI;
using System;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.SISCOSERV.SiscoservRepositorio
{
    public class SiscoserveParametro
    {
        public SiscoserveParametro(RegTypeLoteEnum regTypeLoteEnum) => RegTypeLoteEnum = regTypeLoteEnum;

        public Entidade Entidade { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        /// <summary>
        /// Only the constructor sets this, so whether the query is for sales or acquisitions is
        /// fixed once the object exists.
        /// </summary>
        public RegTypeLoteEnum RegTypeLoteEnum { get; private set; }
        public string CardCode { get; set; }
    }
}
