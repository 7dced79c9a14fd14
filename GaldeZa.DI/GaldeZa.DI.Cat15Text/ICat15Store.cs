using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Cat15Text
{
    /// <summary>
    /// Interface utilizada para simplificar o envio de parametros no processo do Arquivo do CAT 15
    /// </summary>
    public  interface ICat15Store
    {
        int EntidadeId { get; set; }
        Entidade Entidade { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        /// <summary>
        /// Get-only, like SituacaoArquivo: the implementation supplies these values and callers
        /// cannot set them.
        /// </summary>
        string SubstituicaoArquivo { get; }
        List<Movimento> Movimentos { get; set; }
        Estabelecimento Estabelecimento { get; set; }
        Contabilista Responsavel { get; set; }
        Entidade Impressor { get; set; }
        string SituacaoArquivo { get; }

        /// <summary>
        /// ref parameter: the caller must pass an assigned string, and the method may replace it.
        /// </summary>
        void LoadMoviment(ref string warning);

        List<Entidade> Entidades { get; set; }
    }
}
