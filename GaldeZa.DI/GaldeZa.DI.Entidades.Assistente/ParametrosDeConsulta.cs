/*
 * Input for a lookup run: whether to query the Receita and which CnpjDeConsulta entries to check.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.Entidades.Assistente
{
    public class ParametrosDeConsulta
    {
        public bool ConsultarNaReceita { get; set; }
        public List<CnpjDeConsulta> CnpjDeConsulta { get; set; }
    }
}
