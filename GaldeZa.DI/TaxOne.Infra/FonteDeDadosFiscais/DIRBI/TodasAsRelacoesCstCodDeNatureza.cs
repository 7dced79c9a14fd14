using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;
using GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Modelo;
using GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Servico;

namespace TaxOne.Infra.FonteDeDadosFiscais.DIRBI
{
    /// <summary>As relações de CST com a natureza da receita (RelcaoCstCodNatureza, no banco do produto) dos pares (item, natureza) pedidos.</summary>
    public class TodasAsRelacoesCstCodDeNatureza : IRelacaoCstCodDeNatureza
    {
        public List<CstCodDeNatureza> ObterCodigoNatureza(List<(string ItemCode, string CodigoNatureza)> parametros, string banco)
        {
            return DBTaxOne.GetAll<RelcaoCstCodNatureza>()
                .Where(r => parametros.Contains((r.ItemCode, r.CodigoNatureza)))
                .Select(r => new CstCodDeNatureza { ItemCode = r.ItemCode, CodigoNatureza = r.CodigoNatureza, DescrNatureza = r.DescrNatureza })
                .ToList();
        }
    }
}
