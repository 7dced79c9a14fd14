/*
 * Writes the 0000 header line. It fills thirteen fields from the store's establishment, period end
 * date, layout version and purpose, and from the ressarcimento settings, then emits them as one
 * line. The OPCAO_R1200, R1300 and R1500 flags depend on whether the matching block 1 records
 * produce any text. PreencherOpcoes renders Registro1200, 1300 and 1500 for every store item into
 * local builders that are used only for that emptiness check. Each flag gets its configured option
 * only when its output is non-empty. OPCAO_R1400 and CNPJ_CD are always left null, and the store's
 * item list must be loaded before Append runs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco0
{
    public class Registro0000 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTstoreFiscal;
        private readonly RessarcimentoIcmsADRCST _ressarcimentoICMSADRCST;

        private readonly NumericoCodigoIdentificacao _cod_Versao = new NumericoCodigoIdentificacao("COD_VERSAO", 3, true);
        private readonly Alpha _mes_Ano = new Alpha("MES_ANO", 6, false, true, null);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Alpha _ie = new Alpha("IE", 10, false, true, null);
        private readonly Alpha _nome = new Alpha("NOME", 100, false, true, null);
        private readonly NumericoCodigoIdentificacao _cd_Fin = new NumericoCodigoIdentificacao("CD_FIN", 1, true);
        private readonly Alpha _n_Reg_Especial = new Alpha("N_REG_ESPECIAL", 10, false, false, null);
        private readonly NumericoCodigoIdentificacao _cnpj_Cd = new NumericoCodigoIdentificacao("CNPJ_CD", 14, false);
        private readonly Alpha _ie_Cd = new Alpha("IE_CD", 10, false, false, null);
        /// <summary>
        /// The OPCAO fields are reassigned on every Append by PreencherOpcoes, either to the
        /// configured option or to null.
        /// </summary>
        private readonly Numerico _opcao_R1200 = new Numerico("OPCAO_R1200", 1, false, false, 0);
        private readonly Numerico _opcao_R1300 = new Numerico("OPCAO_R1300", 1, false, false, 0);
        private readonly Alpha _opcao_R1400 = new Alpha("OPCAO_R1400", 1, false, false, null);
        private readonly Numerico _opcao_R1500 = new Numerico("OPCAO_R1500", 1, false, false, 0);

        private readonly List<IRegistroEstabelecimento> _registros = new List<IRegistroEstabelecimento>();

        public Registro0000(IRessarcimentoADRCSTStore ressarcimentoADRCSTstoreFiscal,
            RessarcimentoIcmsADRCST ressarcimentoICMSADRCST) : base("0000")
        {
            _ressarcimentoADRCSTstoreFiscal = ressarcimentoADRCSTstoreFiscal;
            _ressarcimentoICMSADRCST = ressarcimentoICMSADRCST;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cod_Versao);
            AddField(_mes_Ano);
            AddField(_cnpj);
            AddField(_ie);
            AddField(_nome);
            AddField(_cd_Fin);
            AddField(_n_Reg_Especial);
            AddField(_cnpj_Cd);
            AddField(_ie_Cd);
            AddField(_opcao_R1200);
            AddField(_opcao_R1300);
            AddField(_opcao_R1400);
            AddField(_opcao_R1500);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var estabelecimento = _ressarcimentoADRCSTstoreFiscal.Estabelecimento;
            _cod_Versao.Value = _ressarcimentoADRCSTstoreFiscal.VersaoLayoutADRCSTEnum;
            // The MMyyyy format gives a two-digit month followed by the four-digit year, so a
            // March period end yields 03 followed by the year.
            _mes_Ano.Value = _ressarcimentoADRCSTstoreFiscal.DataFinal.ToString("MMyyyy");
            _cnpj.Value = estabelecimento.Cnpj.NoSimbols().NoSpaces();
            _ie.Value = estabelecimento.IE.NoSimbols().NoSpaces();
            // Removes every character other than ASCII letters, digits and spaces, so accented
            // letters are dropped rather than transliterated; for example, 'Ação Ltda.' becomes
            // 'Ao Ltda'.
            _nome.Value = Regex.Replace(estabelecimento.Nome, "[^0-9a-zA-Z ]+", "");
            _cd_Fin.Value = _ressarcimentoADRCSTstoreFiscal.Finalidade.To<short>();
            _n_Reg_Especial.Value = _ressarcimentoICMSADRCST.CodRegEspecial;
            // CNPJ_CD is always emitted empty, while IE_CD below is filled from the settings.
            _cnpj_Cd.Value = null;
            _ie_Cd.Value = _ressarcimentoICMSADRCST.IECD.NoSimbols().NoSpaces();
            // This must run before AppendLine because it sets the option flags that are written on
            // this same line.
            PreencherOpcoes();

            AppendLine(stringBuilder);
        }

        private void PreencherOpcoes()
        {
            // Fresh instances are used only to test whether each record yields any output, and
            // their text is not appended to the caller's builder.
            var registro1200 = new Registro1200(_ressarcimentoADRCSTstoreFiscal, _ressarcimentoICMSADRCST);
            var registro1300 = new Registro1300(_ressarcimentoADRCSTstoreFiscal);
            var registro1500 = new Registro1500(_ressarcimentoADRCSTstoreFiscal);

            var registro1200Text = (IStringBuilder)new StringBuilderSped(new System.Text.StringBuilder());
            var registro1300Text = (IStringBuilder)new StringBuilderSped(new System.Text.StringBuilder());
            var registro1500Text = (IStringBuilder)new StringBuilderSped(new System.Text.StringBuilder());

            // Each item is passed as the parent key. An empty item list leaves all three builders
            // empty, which makes all three flags null.
            foreach (var item in _ressarcimentoADRCSTstoreFiscal.Itens)
            {
                registro1200.Append(registro1200Text, item);
                registro1300.Append(registro1300Text, item);
                registro1500.Append(registro1500Text, item);
            }

            PreencherOpcao1200(registro1200Text);
            PreencherOpcao1300(registro1300Text);
            PreencherOpcao1400();
            PreencherOpcao1500(registro1500Text);
        }

        private void PreencherOpcao1400()
        {
            _opcao_R1400.Value = null;
        }

        private void PreencherOpcao1200(IStringBuilder registro1200Text)
        {
            // Empty text means no item produced a 1200 line, so the flag is nulled instead of
            // carrying the configured option.
            if (string.IsNullOrEmpty(registro1200Text.ToString()))
            {
                _opcao_R1200.Value = null;
                return;
            }

            _opcao_R1200.Value = _ressarcimentoICMSADRCST.OpcaoRG1200;
        }

        private void PreencherOpcao1300(IStringBuilder registro1300Text)
        {
            if (string.IsNullOrEmpty(registro1300Text.ToString()))
            {
                _opcao_R1300.Value = null;
                return;
            }

            _opcao_R1300.Value = _ressarcimentoICMSADRCST.OpcaoRG1300;
        }

        private void PreencherOpcao1500(IStringBuilder registro1500Text)
        {
            if (string.IsNullOrEmpty(registro1500Text.ToString()))
            {
                _opcao_R1500.Value = null;
                return;
            }

            _opcao_R1500.Value = _ressarcimentoICMSADRCST.OpcaoRG1500;
        }
    }
}
