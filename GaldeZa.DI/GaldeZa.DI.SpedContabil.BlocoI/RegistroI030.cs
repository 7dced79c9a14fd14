/*
 * Builds the I030 record, an opening-term line, from data held by an injected store. The
 * constructor picks one of three field lists from the store's layout code, so the set and order of
 * registered fields is fixed once per instance. Append then fills those shared field objects from
 * the first parameter detail, the entity and the municipality, and writes one line. If there is no
 * detail, nothing is written.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI030 : Registro
    {
        private readonly IContabilStore _contabilStore;
        /// <summary>
        /// Append never assigns this field, so whatever it holds comes from its construction here.
        /// </summary>
        private readonly Alpha DNRC_ABERT = new Alpha("DNRC_ABERT", 17, false, false, "TERMO DE ABERTURA");
        private readonly Numerico NUM_ORD = new Numerico("NUM_ORD", 1);
        private readonly Alpha NAT_LIVR = new Alpha("NAT_LIVR", 80);
        private readonly Alpha QTD_LIN = new Alpha("QTD_LIN");
        private readonly Alpha NOME = new Alpha("NOME");
        private readonly Alpha NIRE = new Alpha("NIRE", 11);
        private readonly NumericoCodigoIdentificacao CNPJ = new NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly NumericoData DT_ARQ = new NumericoData("DT_ARQ", true);
        private readonly NumericoData DT_ARQ_CONV = new NumericoData("DT_ARQ_CONV", true);
        private readonly Alpha DESC_MUN = new Alpha("DESC_MUN");
        private readonly NumericoData DT_EX_SOCIAL = new NumericoData("DT_EX_SOCIAL", true);
        private readonly Alpha NOME_AUDITOR = new Alpha("NOME_AUDITOR");
        private readonly Alpha COD_CVM_AUDITOR = new Alpha("COD_CVM_AUDITOR");

        public RegistroI030(IContabilStore contabilStore) : base("I030")
        {
            _contabilStore = contabilStore;
            // AddFields reads CodigoLayoutEcd, so the store must already know its layout when the
            // record is constructed. A later change to the layout does not alter the registered
            // fields.
            AddFields();
        }

        private void AddFields()
        {
            // Layouts before Layout3 register ten fields. Layout3 registers thirteen, including
            // the two auditor fields. Later layouts register eleven, keeping DT_EX_SOCIAL but
            // dropping the auditor fields.
            if (_contabilStore.CodigoLayoutEcd < VersaoECDLayoutEnum.Layout3)
            {
                AddFields3LayoutAte2013();
            }
            else if (_contabilStore.CodigoLayoutEcd == VersaoECDLayoutEnum.Layout3)
            {
                AddFieldsLayout2013();
            }
            else
            {
                AddFields1Layout2015();
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the first detail entry is used, and any further entries are ignored.
            var item = _contabilStore.ParametroSpedContabil.ParametroSpedContabilDetalhes.FirstOrDefault();

            if (item == null)
            {
                return;
            }

            NUM_ORD.Value = item.NumeroOrdem;
            NAT_LIVR.Value = item.NaturezaLivro;
            QTD_LIN.Value = _contabilStore.NomeQuantidadeTotalArquivo;
            NOME.Value = _contabilStore.Entidade.RazaoSocial.ToUpper();
            // A non-empty substitute NIRE overrides the entity's own. Null and empty both fall
            // back to the entity. Symbols are stripped in either case.
            if (_contabilStore.ParametroSpedContabil.NireSubstituida != null && _contabilStore.ParametroSpedContabil.NireSubstituida != String.Empty)
            {
                NIRE.Value = _contabilStore.ParametroSpedContabil.NireSubstituida.NoSimbols();
            }
            else
            {
                NIRE.Value = _contabilStore.Entidade.NIRE.NoSimbols();
            }
            CNPJ.Value = _contabilStore.ObterCNPJMatriz();
            DT_ARQ.Value = item.DataArquivamento;
            // When the conversion date equals the filing date, the conversion date is cleared to
            // null. Otherwise it is kept as given.
            DT_ARQ_CONV.Value = item.DataArqConversao == item.DataArquivamento ? null : item.DataArqConversao;
            DESC_MUN.Value = _contabilStore.Municipio.Municipio_;
            DT_EX_SOCIAL.Value = item.DataEncerramento;
            // The auditor fields are always blank. They are among the registered fields only under
            // Layout3.
            NOME_AUDITOR.Value = String.Empty;
            COD_CVM_AUDITOR.Value = String.Empty;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Matches the Layout3 list without the two auditor fields.
        /// </summary>
        private void AddFields1Layout2015()
        {
            this.AddField(DNRC_ABERT);
            this.AddField(NUM_ORD);
            this.AddField(NAT_LIVR);
            this.AddField(QTD_LIN);
            this.AddField(NOME);
            this.AddField(NIRE);
            this.AddField(CNPJ);
            this.AddField(DT_ARQ);
            this.AddField(DT_ARQ_CONV);
            this.AddField(DESC_MUN);
            this.AddField(DT_EX_SOCIAL);
        }


        private void AddFieldsLayout2013()
        {
            this.AddField(DNRC_ABERT);
            this.AddField(NUM_ORD);
            this.AddField(NAT_LIVR);
            this.AddField(QTD_LIN);
            this.AddField(NOME);
            this.AddField(NIRE);
            this.AddField(CNPJ);
            this.AddField(DT_ARQ);
            this.AddField(DT_ARQ_CONV);
            this.AddField(DESC_MUN);
            this.AddField(DT_EX_SOCIAL);
            this.AddField(NOME_AUDITOR);
            this.AddField(COD_CVM_AUDITOR);
        }

        /// <summary>
        /// Used for layouts before Layout3. It stops after DESC_MUN, so DT_EX_SOCIAL is not
        /// registered.
        /// </summary>
        private void AddFields3LayoutAte2013()
        {
            this.AddField(DNRC_ABERT);
            this.AddField(NUM_ORD);
            this.AddField(NAT_LIVR);
            this.AddField(QTD_LIN);
            this.AddField(NOME);
            this.AddField(NIRE);
            this.AddField(CNPJ);
            this.AddField(DT_ARQ);
            this.AddField(DT_ARQ_CONV);
            this.AddField(DESC_MUN);
        }
    }
}
