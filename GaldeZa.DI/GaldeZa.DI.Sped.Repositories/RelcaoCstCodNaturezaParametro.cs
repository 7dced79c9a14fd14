/*
 * Carries the inputs to the CST nature cascade: the candidate relations, plus the movement's CST,
 * CFOP, item, IBGE code and account that each rule compares against.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;

namespace GaldeZa.DI.Sped.Repositories
{
    public class RelcaoCstCodNaturezaParametro
    {
        /// <summary>
        /// Starts as an empty list so Any() and FirstOrDefault work without a null check;
        /// ObterNatureza overwrites it.
        /// </summary>
        public List<RelcaoCstCodNatureza> RelcoesCstCodNatureza { get; set; } = new List<RelcaoCstCodNatureza>();
        public int Entidade { get; set; }
        public string ItemCode { get; set; }
        public string CST { get; set; }
        public string CodigoIbge { get; set; }
        public string CFOP { get; set; }
        public string TipoMovimento { get; set; }
        public string CodigoNatureza { get; set; }
        public string ContaContabil { get; set; }
        /// <summary>
        /// Required by ObterNatureza, which reads its ConsiderarNaturezaPorCst flag without a null
        /// check.
        /// </summary>
        public Estabelecimento Estabelecimento { get; set; }
    }
}
