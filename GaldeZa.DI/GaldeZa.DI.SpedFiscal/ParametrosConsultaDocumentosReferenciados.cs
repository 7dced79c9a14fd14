/*
 * Bundles the inputs for a referenced-document query: the movements, the entity, a start and end
 * date, and the register the query is for. The constructor copies each argument without checks, so
 * a null list or reversed dates pass through unchanged.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal
{
    public class ParametrosConsultaDocumentosReferenciados
    {
        public ParametrosConsultaDocumentosReferenciados(List<Movimento> movimentos, Entidade entidade, DateTime dataInicial, DateTime dataFinal, RegistroParaConsultaDeDocumentoReferenciadoEnum registro)
        {
            Movimentos = movimentos;
            Entidade = entidade;
            DataInicial = dataInicial;
            DataFinal = dataFinal;
            Registro = registro;
        }
        public List<Movimento> Movimentos { get; set; }
        public Entidade Entidade { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public RegistroParaConsultaDeDocumentoReferenciadoEnum Registro { get; set; }

    }
}
