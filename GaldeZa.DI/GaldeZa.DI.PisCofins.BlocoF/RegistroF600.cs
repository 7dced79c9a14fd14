/*
 * Writes F600 lines for one establishment by aggregating the store's F600Records. The
 * establishment overload stores the establishment in _estabelecimento and then calls Append with
 * only the builder, so the override can filter rows by its Codigo. The fields are shared by every
 * line, but each loop pass overwrites all ten before AppendLine, so nothing carries over from a
 * previous group.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF600 : Registro, IRegistroEstabelecimento
    {
        private Sped.Models.Estabelecimento _estabelecimento;
        private readonly IContribStore _storeContrib;
        private readonly Campos.NumericoCodigoIdentificacao _indicadorNaturezaRetencaoFonte = new Campos.NumericoCodigoIdentificacao("IND_NAT_RET", 2, true);
        private readonly Campos.NumericoData _dataRetencao = new Campos.NumericoData("DT_RET", true);
        private readonly Campos.Numerico _bcRetencao = new Campos.Numerico("VL_BC_RET", 19, true, false, 4);
        private readonly Campos.Numerico _valorRetido = new Campos.Numerico("VL_RET", 19, true, false, 2);
        private readonly Campos.Alpha _codigoReceita = new Campos.Alpha("COD_REC", 4);
        private readonly Campos.Numerico _indicadorNaturezaReceita = new Campos.Numerico("IND_NAT_REC", 1);
        private readonly Campos.NumericoCodigoIdentificacao _cnpj = new Campos.NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Campos.Numerico _valorPisRetidoFonte = new Campos.Numerico("VL_RET_PIS", 19, true, false, 2);
        private readonly Campos.Numerico _valorCofinsRetidoFonte = new Campos.Numerico("VL_RET_COFINS", 19, true, false, 2);
        private readonly Campos.Numerico _indicadorCondicaoPjDeclarante = new Campos.Numerico("IND_DEC", 1, true, false, 0);
        
        public RegistroF600(IContribStore storeContrib) : base("F600")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_indicadorNaturezaRetencaoFonte);
            AddField(_dataRetencao);
            AddField(_bcRetencao);
            AddField(_valorRetido);
            AddField(_codigoReceita);
            AddField(_indicadorNaturezaReceita);
            AddField(_cnpj);
            AddField(_valorPisRetidoFonte);
            AddField(_valorCofinsRetidoFonte);
            AddField(_indicadorCondicaoPjDeclarante);
        }

        public void Append(IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Rows of this establishment are grouped by entity, retention nature, revenue nature,
            // declarant condition, CNPJ and revenue code, giving one line per distinct
            // combination. No matching rows means no lines. Calling this overload before the
            // establishment one leaves _estabelecimento null, and the filter fails when it runs.
            foreach (var registro in _storeContrib.F600Records.Where(c => c.EntidadeId == _estabelecimento.Codigo).GroupBy(c => new { c.EntidadeId, c.NaturezaRetencaoId, c.NaturezaReceitaId, c.CondicaoPjDeclaranteId, c.Cnpj, c.ReceitaId }))
            {
                _indicadorNaturezaRetencaoFonte.Value = registro.Key.NaturezaRetencaoId;
                // Within a group the latest retention date is written and the amounts are summed.
                // Two rows with bases 100 and 50 and PIS retained of 1.65 and 0.83 yield one line
                // with base 150, PIS 2.48 and the later of the two dates.
                _dataRetencao.Value = registro.Max(c => c.DataRetencao);
                _bcRetencao.Value = registro.Sum(c => c.BaseCalculo);
                _valorRetido.Value = registro.Sum(c => c.ValorTotalRetido);
                _codigoReceita.Value = registro.Key.ReceitaId;
                _indicadorNaturezaReceita.Value = registro.Key.NaturezaReceitaId;
                _cnpj.Value = registro.Key.Cnpj;
                _valorPisRetidoFonte.Value = registro.Sum(c => c.ValorPisRetido);
                _valorCofinsRetidoFonte.Value = registro.Sum(c => c.ValorCofinsRetido);
                _indicadorCondicaoPjDeclarante.Value = registro.Key.CondicaoPjDeclaranteId;
                AppendLine(stringBuilder);
            }
        }
    }
}
