using System.Collections.Generic;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DCIP.Dominio
{
    /// <summary>O que o registro 40 da DCIP lê: a entidade, o período, os créditos de DCIP da apuração (código Sefaz e valor) e a relação dos ajustes com os tipos de crédito.</summary>
    public class DCIPInformacoesFiscais
    {
        public Entidade Entidade { get; set; }
        public DCIPPeriodo DCIPPeriodo { get; set; }
        public List<CreditosAutorizacaoEspeciais> Registros40 { get; set; } = new List<CreditosAutorizacaoEspeciais>();
        public List<RelacaoAjusteDCIPOutrosCreditos> RelacaoAjusteDCIPOutrosCreditos { get; set; } = new List<RelacaoAjusteDCIPOutrosCreditos>();
    }
}
