/*
 * Writes F500 lines for one establishment from the MovimentoReceitaCaixa movements in the
 * contribution store. The public Append that takes an Estabelecimento stores it in a field and
 * then runs the override. The override keeps the movements whose EntidadeId matches that
 * establishment's code, groups them by situation codes, CFOP, rates and model, and writes one line
 * per group. The fifteen field objects are shared across groups: each iteration overwrites all of
 * them before calling AppendLine.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.BlocoF;
using GaldeZa.DI.PisCofins.Contribution.Inc;
using GaldeZa.DI.PisCofins.Contribution.Non_Inc;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF500 : Sped.Registro, Sped.IRegistroEstabelecimento
    {
        /// <summary>
        /// This field is set only by Append(stringBuilder, estabelecimento), and the override reads
        /// its Codigo. Calling the override before any establishment is set therefore throws
        /// NullReferenceException once the query is materialized.
        /// </summary>
        private Sped.Models.Estabelecimento _estabelecimento;
        private readonly IContribStore _storeContrib;

        private readonly Sped.Campos.Numerico _vlrTotalReceitaRecebida = new Sped.Campos.Numerico(name: "VL_REC_CAIXA", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.NumericoCodigoIdentificacao _cstPis = new Sped.Campos.NumericoCodigoIdentificacao(name: "CST_PIS", length: 2, isMandatory: true);
        private readonly Sped.Campos.Numerico _valorDescontoPis = new Sped.Campos.Numerico(name: "VL_DESC_PIS", length: 19, scale: 2);
        private readonly Sped.Campos.Numerico _valorBcPis = new Sped.Campos.Numerico(name: "VL_BC_PIS", length: 19, scale: 2);
        private readonly Sped.Campos.Numerico _aliquotaPis = new Sped.Campos.Numerico(name: "ALIQ_PIS", length: 8, scale: 4);
        private readonly Sped.Campos.Numerico _valorPis = new Sped.Campos.Numerico(name: "VL_PIS", length: 19, scale: 2);
        private readonly Sped.Campos.NumericoCodigoIdentificacao _cstCofins = new Sped.Campos.NumericoCodigoIdentificacao(name: "CST_COFINS", length: 2, isMandatory: true);
        private readonly Sped.Campos.Numerico _valorDescontoCofins = new Sped.Campos.Numerico(name: "VL_DESC_COFINS", length: 2, scale: 0);
        private readonly Sped.Campos.Numerico _valorBcCofins = new Sped.Campos.Numerico(name: "VL_BC_COFINS", length: 19, scale: 2);
        private readonly Sped.Campos.Numerico _aliquotaCofins = new Sped.Campos.Numerico(name: "ALIQ_COFINS", length: 8, scale: 4);
        private readonly Sped.Campos.Numerico _valorCofins = new Sped.Campos.Numerico(name: "VL_COFINS", length: 19, scale: 2);

        private readonly Sped.Campos.Alpha _codigoModelo = new Sped.Campos.Alpha(name: "COD_MOD", length: 2);
        private readonly Sped.Campos.Numerico _cfop = new Sped.Campos.Numerico(name: "CFOP", length: 4, scale: 0);
        private readonly Sped.Campos.Alpha _codigoConta = new Sped.Campos.Alpha(name: "COD_CTA", length: 60);
        private readonly Sped.Campos.Alpha _informacaoComplementar = new Sped.Campos.Alpha(name: "INFO_COMPL", length: 255);

        /// <summary>
        /// The store is only kept here and is not queried. Movements are read afresh on each Append
        /// call, so they reflect the store's contents at that moment.
        /// </summary>
        public RegistroF500(IContribStore storeContrib)
            : base("F500")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_vlrTotalReceitaRecebida);
            AddField(_cstPis);
            AddField(_valorDescontoPis);
            AddField(_valorBcPis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_valorDescontoCofins);
            AddField(_valorBcCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);

            AddField(_codigoModelo);
            AddField(_cfop);
            AddField(_codigoConta);
            AddField(_informacaoComplementar);
        }

        public void Append(Sped.IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            // This call reaches the override with an empty chaveRegistroSuperior array. The
            // override ignores that array and depends on _estabelecimento, which is assigned just
            // above.
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // After the filter, EntidadeId is the same for every movement, so groups differ only
            // in the other six key members. Anonymous-type keys compare by value, GroupBy returns
            // groups in the order their keys first appear, and ToList materializes them before any
            // field is written. For example, two movements that share all seven key members and
            // have SumAppliedLine values of 100.00 and 50.25 produce one line with VL_REC_CAIXA
            // 150.25. When no movement matches, no line is written.
            foreach (var line in _storeContrib.MovimentoReceitaCaixa
                .Where(m => m.EntidadeId == _estabelecimento.Codigo)
                .GroupBy(m => new 
                {
                    m.EntidadeId,
                    m.CstPis,
                    m.CstCofins,
                    m.CfopCode,
                    m.AliqPis,
                    m.AliqCofins,
                    m.ModelId
                })
                .ToList()
            )
            {
                var sum = line.Sum(v => v.SumAppliedLine);

                _vlrTotalReceitaRecebida.Value = sum;
                _cstPis.Value = line.Key.CstPis;
                // The PIS discount is set to zero on every line, whatever the movements contain.
                _valorDescontoPis.Value = 0m;
                // Base and tax amounts are summed across the group. Rates and codes are read from
                // the key, so they are identical for every movement in the group.
                _valorBcPis.Value = line.Sum(v => v.BasePis);
                _aliquotaPis.Value = line.Key.AliqPis;
                _valorPis.Value = line.Sum(v => v.ValorPis);
                _cstCofins.Value = line.Key.CstCofins;
                _valorDescontoCofins.Value = 0m;
                _valorBcCofins.Value = line.Sum(v => v.BaseCofins);
                _aliquotaCofins.Value = line.Key.AliqCofins;
                _valorCofins.Value = line.Sum(v => v.ValorCofins);
                _codigoModelo.Value = line.Key.ModelId;
                _cfop.Value = line.Key.CfopCode;
                // AcctCode is not part of the key, so one group can contain several account codes.
                // Max keeps the greatest of them under the default comparer for its type.
                _codigoConta.Value = line.Max(v => v.AcctCode);
                // Only model "99" gets a complementary text. Every other model writes an empty
                // string.
                _informacaoComplementar.Value = line.Key.ModelId == "99" ? "JUROS ATIVOS" : string.Empty;
                // AppendLine runs after all fifteen fields are assigned, so each line carries only
                // the current group's values.
                AppendLine(stringBuilder);

            }


        }
    }
}
