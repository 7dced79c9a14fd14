/*
 * Writes one F700 line per F700Records row of the current establishment. Each line copies the
 * row's deduction origin, deduction nature, PIS and COFINS deductible amounts, operation base,
 * CNPJ and complementary text, without grouping or summing. The establishment overload must run
 * first, since it sets _estabelecimento, which the override's filter reads.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF700 : Registro, IRegistroEstabelecimento
    {
        private Sped.Models.Estabelecimento _estabelecimento;
        private readonly IContribStore _storeContrib;
        private readonly Campos.NumericoCodigoIdentificacao _indicadorOrigemDeducoes = new Campos.NumericoCodigoIdentificacao("IND_ORI_DED", 2, true);
        private readonly Campos.NumericoCodigoIdentificacao _indicadorNaturezaDeducao = new Campos.NumericoCodigoIdentificacao("IND_NAT_DED", 1, true);
        private readonly Campos.Numerico _valorDeduzirPis = new Campos.Numerico("VL_DED_PIS", 19, true, false, 2);
        private readonly Campos.Numerico _valorDeduzirCofins = new Campos.Numerico("VL_DED_COFINS", 19, true, false, 2);
        private readonly Campos.Numerico _valorBcOperacao = new Campos.Numerico("VL_BC_OPER", 19, true, false, 2);
        private readonly Campos.NumericoCodigoIdentificacao _cnpj = new Campos.NumericoCodigoIdentificacao("CNPJ", 14, true);
        /// <summary>
        /// Of the seven fields, only INF_COMP omits the third argument that all the others set to
        /// true.
        /// </summary>
        private readonly Campos.Alpha _informacoesComplementares = new Campos.Alpha("INF_COMP", 90);

        public RegistroF700(IContribStore storeContrib) : base("F700")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_indicadorOrigemDeducoes);
            AddField(_indicadorNaturezaDeducao);
            AddField(_valorDeduzirPis);
            AddField(_valorDeduzirCofins);
            AddField(_valorBcOperacao);
            AddField(_cnpj);
            AddField(_informacoesComplementares);
        }

        public void Append(IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Rows are taken in the store's order, so two identical rows yield two identical
            // lines, and an establishment with no rows writes nothing. If _estabelecimento was
            // never set, the filter dereferences null when it is enumerated.
            foreach (var registro in _storeContrib.F700Records.Where(c => c.EntidadeId == _estabelecimento.Codigo))
            {
                // All seven shared fields are assigned on every pass, so no value from an earlier
                // row leaks into the next line.
                _indicadorOrigemDeducoes.Value = registro.IndicadorOrigemId;
                _indicadorNaturezaDeducao.Value = registro.IndicadorNaturezaId;
                _valorDeduzirPis.Value = registro.ValorPisPasep;
                _valorDeduzirCofins.Value = registro.ValorCofins;
                _valorBcOperacao.Value = registro.ValorBaseCalculo;
                _cnpj.Value = registro.Cnpj;
                _informacoesComplementares.Value = registro.InfComp;
                AppendLine(stringBuilder);
            }
        }
    }
}
