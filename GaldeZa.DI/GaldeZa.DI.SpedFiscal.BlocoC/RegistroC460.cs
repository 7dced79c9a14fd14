/*
 * Writes one C460 line per coupon or note in a Z reduction, then passes each group to the child
 * records. Append needs a ReducaoZ as the first key. It finds the ECF equipment with that
 * reduction's id, drops items with situation "02", keeps only items of that reduction, and groups
 * them by coupon number. Header fields come from each group's first item, while money fields are
 * summed over the whole group. Nothing is written for profiles B and C, when there is no
 * reduction, or when the equipment is not found.
 */
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC460 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codModelo = new Alpha("COD_MOD", 2);
        private readonly Alpha _codSituacao = new Alpha("COD_SIT", 2);
        private readonly Numerico _numCoo = new Numerico("NUM_DOC", 9, true);
        private readonly NumericoData _data = new NumericoData("DT_DOC", true);
        private readonly Numerico _valorTotal = new Numerico("VL_DOC", 19, false, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CPF_CNPJ", 14, true);
        private readonly Alpha _nomeAdiquirinte = new Alpha("NOM_ADQ", 60);

        public RegistroC460(IFiscalStore fiscalStore) :
            base("C460")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codModelo);
            AddField(_codSituacao);
            AddField(_numCoo);
            AddField(_data);
            AddField(_valorTotal);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_cnpj);
            AddField(_nomeAdiquirinte);
        }



        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Profiles B and C end here, before any lookup, so no C460 lines and none of their
            // children are written for them.
            if (_fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilB ||
                _fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilC)
            {
                return;
            }
            // FirstOrDefault on an empty key array gives null, and the as cast also gives null for
            // a key of another type; both cases end without output.
            var reducao = chaveRegistroSuperior.FirstOrDefault() as ReducaoZ;
            if (reducao == null)
                return;

            // When several equipments share the code, only the first match is used.
            var equipamentosEcfs = _fiscalStore.EquipamentosEcfs.Where(c => c.Codigo == reducao.EquipamentoId).FirstOrDefault();
            if (equipamentosEcfs == null)
                return;

            // Items with situation "02" are dropped before grouping, so they never reach the child
            // records either.
            foreach (var cupomOuNota in _fiscalStore.ItensDaReducao.Where(c => c.Situacao != "02").SomenteReducaoZ(reducao).GroupBy(c => c.CupomFiscal))
            {
                // Children get the coupon group as their first key and the reduction as the
                // second.
                var itensGrupo = new object[] { cupomOuNota, reducao };
                _codModelo.Value = equipamentosEcfs.ModeloDocumento;
                _codSituacao.Value = cupomOuNota.First().Situacao;
                _numCoo.Value = cupomOuNota.First().CupomFiscal;
                _data.Value = cupomOuNota.First().DataEmissao;
                // Example: items priced 10.00 and 5.00, total discount 1.00, surcharge 0.50 give
                // 10.00 + 5.00 - 1.00 + 0.50 = 14.50.
                _valorTotal.Value = cupomOuNota.Sum(c => c.PrecoItem) - cupomOuNota.Sum(c => c.ValorDesconto) + cupomOuNota.Sum(c => c.ValorAcrescimos);
                _valorPis.Value = cupomOuNota.Sum(c => c.ValorPis);
                _valorCofins.Value = cupomOuNota.Sum(c => c.ValorCofins);
                // An empty CPF/CNPJ is stored as null rather than as empty text.
                _cnpj.Value = cupomOuNota.First().CpfCnpj == string.Empty ? null : cupomOuNota.First().CpfCnpj;
                _nomeAdiquirinte.Value = cupomOuNota.First().Nome;

                // The parent line must be written before AppendFilhos so the child lines follow
                // it.
                AppendLine(stringBuilder);
                AppendFilhos(stringBuilder, itensGrupo);
            }
        }
    }
}
