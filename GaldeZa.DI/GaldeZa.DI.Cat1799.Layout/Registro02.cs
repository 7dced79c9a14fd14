/*
 * Writes one fixed-width line per Z reduction of the period. The reductions come from the store in
 * order of emission date, and each is matched to its ECF equipment by code to get the serial
 * number. The seven field objects are created once and reused: Append overwrites every value
 * before each AppendLine, so no line carries values from the previous reduction.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Cat1799.Layout
{
    /// <summary>
    /// Registro 02 do arquivo da Portaria CAT 17/99: as reduções Z do período dos equipamentos emissores de cupom fiscal do estabelecimento
    /// (número de série do ECF, data, contador de reduções, COO inicial e final, venda bruta e ICMS-ST). Escrito dos nomes do store (EquipamentosEcfs, ReducoesZ).
    /// </summary>
    public class Registro02 : Registro
    {
        private readonly ICat1799Store _storeCat1799;
        private readonly AlphaGiaSp _numeroSerie = new AlphaGiaSp("NumeroSerie", 20);
        private readonly NumericoDataGiaSp _dataEmissao = new NumericoDataGiaSp("DataEmissao");
        private readonly NumericoGiaSp _contadorReducao = new NumericoGiaSp("ContadorReducao", 6);
        private readonly NumericoGiaSp _cooInicial = new NumericoGiaSp("CooInicial", 6);
        private readonly NumericoGiaSp _cooFinal = new NumericoGiaSp("CooFinal", 6);
        private readonly NumericoGiaSp _vendaBruta = new NumericoGiaSp("VendaBruta", 13, true, true, 2);
        private readonly NumericoGiaSp _valorIcmsSt = new NumericoGiaSp("ValorIcmsSt", 13, true, true, 2);

        public Registro02(ICat1799Store storeCat1799) : base("02")
        {
            _storeCat1799 = storeCat1799;

            AddField(_numeroSerie);
            AddField(_dataEmissao);
            AddField(_contadorReducao);
            AddField(_cooInicial);
            AddField(_cooFinal);
            AddField(_vendaBruta);
            AddField(_valorIcmsSt);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A null ReducoesZ is treated as an empty list, so no lines are written. OrderBy is
            // stable, so reductions with the same date keep the store's order.
            foreach (var reducaoZ in (_storeCat1799.ReducoesZ ?? Enumerable.Empty<ReducaoZ>().ToList()).OrderBy(r => r.DataEmissao))
            {
                // The equipment is the one whose Codigo equals the reduction's EquipamentoId. If
                // EquipamentosEcfs is null, the null-conditional gives null and the reduction is
                // skipped, just like one whose code has no match.
                var equipamento = _storeCat1799.EquipamentosEcfs?.FirstOrDefault(e => e.Codigo == reducaoZ.EquipamentoId);
                if (equipamento == null)
                    continue;

                _numeroSerie.Value = equipamento.NumeroSerie;
                _dataEmissao.Value = reducaoZ.DataEmissao;
                _contadorReducao.Value = reducaoZ.ContadorReducao;
                _cooInicial.Value = reducaoZ.CooInicial;
                _cooFinal.Value = reducaoZ.CooFinal;
                _vendaBruta.Value = reducaoZ.VendaBruta;
                _valorIcmsSt.Value = reducaoZ.ValorIcmsSt;

                AppendLine(stringBuilder);
            }
        }
    }
}
