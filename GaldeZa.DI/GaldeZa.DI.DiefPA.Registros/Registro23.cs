/*
 * Writes subtype 23 lines by summing substitution-tax movements into one line per group of
 * operation indicator, IBGE municipality code, state, CPF and CNPJ. Append makes four passes over
 * the same movement list in a fixed order. The first two take entries with substitution tax, then
 * entries that match the CST constant and have no highlighted tax. The last two apply the same two
 * filters to internal, non-cancelled exits. Every pass fills the same field objects and calls
 * AppendLine once per group, and the store supplies the entity state that decides the operation
 * type.
 */
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.DiefPA.Registros.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DiefPA.Registros
{
    public class Registro23 : RegistroDiefPa, IRegistroMovimentoGia
    {
        private readonly IDiefPaStore _diefPaStore;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;
        /// <summary>
        /// CST value passed to TerminaCom in the second and fourth passes, which both also require
        /// ValorICMSSTDestacado to be zero.
        /// </summary>
        private const string CstIcmsStRetidoAnteriormente = "60";

        /// <summary>
        /// Passes "88" to the base and registers the fields before handing the movement registers
        /// to AddRecords, so the field set is complete before any Append call.
        /// </summary>
        public Registro23(IDiefPaStore diefPaStore,List<IRegistroMovimentoGia> registroMovimentos):base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentos;
            AddFields();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        readonly AlphaGiaSp _natOper = new AlphaGiaSp(nameof(_natOper), 1);
        readonly AlphaGiaSp _tipoOper = new AlphaGiaSp(nameof(_tipoOper), 1);
        readonly AlphaGiaSp _numeroOper = new AlphaGiaSp(nameof(_numeroOper), 1);
        readonly NumericoCodigoIdentificacaoDief _cnpj = new NumericoCodigoIdentificacaoDief("CNPJ", 14, true);
        readonly AlphaGiaSp _uf = new AlphaGiaSp("UF",2);
        readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("ValorContábil", 14, true, true, 2);
        readonly NumericoGiaSp _valorBaseCalculo = new NumericoGiaSp("BaseCálculo", 14, true, true, 2);
        readonly AlphaGiaSp _codMunicipio = new AlphaGiaSp(nameof(_codMunicipio), 6);

        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_natOper);
            AddField(_tipoOper);
            AddField(_numeroOper);
            AddField(_cnpj);
            AddField(_uf);
            AddField(_valorContabil);
            AddField(_valorBaseCalculo);
            AddField(_codMunicipio);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            const string operacaoPropria = "1";
            const string operacaoTerceiros = "2";
            const string entrada = "1";
            const string saida = "2";

            const string operacaoNormal = "1";
            const string gerarArquivo = "3";
            const string saidasFinanciamentoItem = "2";

            // First pass keeps entries where either ValorIcmsSt or ValorICMSSTDestacado is above
            // zero; GroupBy yields only non-empty groups, so each Sum below covers at least one
            // movement.
            var listMovimentos =
                movimentos.SomenteEntradas()
                    .Where(c => c.ValorIcmsSt > 0 || c.ValorICMSSTDestacado > 0)
                    .GroupBy(c => new {c.IndicadorOperacao, c.CodigoIbgeMunicipio, c.Estado,c.Cpf,c.Cnpj});

            foreach (var mov in listMovimentos)
            {
                // The field objects are shared by all passes and lines, so each line relies on the
                // values assigned before its AppendLine.
                _subtipoRegistro.Value = "23";
                _natOper.Value = operacaoPropria;
                // Type is entrada ("1") when the group's state equals the entity's UF, otherwise
                // saida ("2"); entity "PA" with group state "SP" gives "2".
                _tipoOper.Value = _diefPaStore.Entidade.UF == mov.Key.Estado ? entrada : saida;
                _numeroOper.Value = operacaoNormal;
                _valorContabil.Value = mov.Sum(c => c.ValorContabil);
                // The base sums ValorICMSSTDestacado, even for groups selected only because
                // ValorIcmsSt was above zero.
                _valorBaseCalculo.Value = mov.Sum(c => c.ValorICMSSTDestacado);
                // CPF takes priority: the identifier is the CPF after NoSimbols when that is
                // non-empty, otherwise the CNPJ after NoSimbols.
                _cnpj.Value = !string.IsNullOrEmpty(mov.Key.Cpf.NoSimbols())
                    ? mov.Key.Cpf.NoSimbols()
                    : mov.Key.Cnpj.NoSimbols();
                _uf.Value = mov.Key.Estado;
                AppendLine(stringBuilder);
            }

            // Second pass writes number code gerarArquivo ("3") and forces the base to zero.
            foreach (var mov in
                movimentos.SomenteEntradas()
                    .Where(c => c.CstIcms.TerminaCom(CstIcmsStRetidoAnteriormente) && c.ValorICMSSTDestacado == 0)
                    .GroupBy(c => new { c.IndicadorOperacao, c.CodigoIbgeMunicipio, c.Estado, c.Cpf, c.Cnpj }))
            {
                _subtipoRegistro.Value = "23";
                _natOper.Value = operacaoPropria;
                _tipoOper.Value = _diefPaStore.Entidade.UF == mov.Key.Estado ? entrada : saida;
                _numeroOper.Value = gerarArquivo;
                _valorBaseCalculo.Value = 0m;
                _cnpj.Value = !string.IsNullOrEmpty(mov.Key.Cpf.NoSimbols())
                    ? mov.Key.Cpf.NoSimbols()
                    : mov.Key.Cnpj.NoSimbols();
                _uf.Value = mov.Key.Estado;
                _valorContabil.Value = mov.Sum(c => c.ValorContabil);
                AppendLine(stringBuilder);
            }

            // Third pass reports internal, non-cancelled exits as third-party entrada whatever the
            // state; the base sums ValorIcmsSt, and the municipality code comes from the group's
            // IBGE code through DiefPaHelper.
            foreach (var mov in
                movimentos.SomenteSaidas().SomenteSaidasInternas().SomenteNaoCancelados()
                    .Where(c => c.ValorIcmsSt > 0 || c.ValorICMSSTDestacado > 0)
                    .GroupBy(c => new { c.IndicadorOperacao, c.CodigoIbgeMunicipio, c.Estado, c.Cpf, c.Cnpj }))
            {
                _subtipoRegistro.Value = "23";
                _natOper.Value = operacaoTerceiros;
                _tipoOper.Value = entrada;
                _numeroOper.Value = operacaoNormal;
                _valorBaseCalculo.Value = mov.Sum(c => c.ValorIcmsSt);
                _cnpj.Value = !string.IsNullOrEmpty(mov.Key.Cpf.NoSimbols())
                    ? mov.Key.Cpf.NoSimbols()
                    : mov.Key.Cnpj.NoSimbols();
                _uf.Value = mov.Key.Estado;
                _valorContabil.Value = mov.Sum(c => c.ValorContabil);
                _codMunicipio.Value = DiefPaHelper.GetMuncipioCode(mov.Key.CodigoIbgeMunicipio);
                AppendLine(stringBuilder);
            }

            // Fourth pass takes the second pass's filter over internal, non-cancelled exits, with
            // number code "2" and a zero base.
            foreach (var mov in
                movimentos.SomenteSaidas().SomenteSaidasInternas().SomenteNaoCancelados()
                    .Where(c => c.CstIcms.TerminaCom(CstIcmsStRetidoAnteriormente) && c.ValorICMSSTDestacado == 0)
                    .GroupBy(c => new { c.IndicadorOperacao, c.CodigoIbgeMunicipio, c.Estado, c.Cpf, c.Cnpj }))
            {
                _subtipoRegistro.Value = "23";
                _natOper.Value = operacaoTerceiros;
                _tipoOper.Value = entrada;
                _numeroOper.Value = saidasFinanciamentoItem;
                _cnpj.Value = !string.IsNullOrEmpty(mov.Key.Cpf.NoSimbols())
                    ? mov.Key.Cpf.NoSimbols()
                    : mov.Key.Cnpj.NoSimbols();
                _uf.Value = mov.Key.Estado;
                _valorContabil.Value = mov.Sum(c => c.ValorContabil);
                _valorBaseCalculo.Value = 0m;
                _codMunicipio.Value = DiefPaHelper.GetMuncipioCode(mov.Key.CodigoIbgeMunicipio);
                AppendLine(stringBuilder);
            }
        }
    }
}
