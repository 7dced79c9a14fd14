/*
 * Builds the closing J900 line and writes it, followed by its J930 and J935 child lines. The
 * constructor captures the field values from the store once, using the first SPED parameter
 * detail, so changes to the store after construction do not reach the output; Append only writes.
 * The static Registro field holds whichever instance was constructed last.
 */
using System.Linq;
using GaldeZa.DI.SpedContabil;

namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    public class RegistroJ900 : Sped.Registro
    {
        /// <summary>
        /// Preset to the closing-term text, which is exactly 21 characters and matches the field
        /// size.
        /// </summary>
        private readonly Sped.Campos.Alpha DNRC_ENCER = new Sped.Campos.Alpha("DNRC_ENCER", 21, false, true, "TERMO DE ENCERRAMENTO");
        private readonly Sped.Campos.Numerico NUM_ORD = new Sped.Campos.Numerico("NUM_ORD", 1, true, false, 0);
        private readonly Sped.Campos.Alpha NAT_LIVRO = new Sped.Campos.Alpha("NAT_LIVRO", 80, false, false, null); //Prestar atenção no Registro I050 Pois nele o tamanho é 80
        private readonly Sped.Campos.Alpha NOME = new Sped.Campos.Alpha("NOME", 255, false, false, null);
        private readonly Sped.Campos.Alpha QTD_LIN = new Sped.Campos.Alpha("QTD_LIN", 255, false, false, null);
        private readonly Sped.Campos.NumericoData DT_INI_ESCR = new Sped.Campos.NumericoData("DT_INI_ESCR", true);
        private readonly Sped.Campos.NumericoData DT_FIN_ESCR = new Sped.Campos.NumericoData("DT_FIN_ESCR", true);
        private static RegistroJ900 Registro;
        private IContabilStore contabilStore;

        public RegistroJ900(IContabilStore contabilStore)
            : base("J900")
        {
            Registro = this;
            this.contabilStore = contabilStore;

            AddRecords();
            SetFields();
            AddFields();         
        }

        private void SetFields()
        {
            var parametroSpedContabilDetalhes = contabilStore.ParametroSpedContabil.ParametroSpedContabilDetalhes.FirstOrDefault();
            // Without a parameter detail every value is left unset, including NOME and the dates,
            // even though they do not depend on that detail.
            if (parametroSpedContabilDetalhes == null)
                return;
            NUM_ORD.Value = parametroSpedContabilDetalhes.NumeroOrdem;
            NAT_LIVRO.Value = parametroSpedContabilDetalhes.NaturezaLivro;
            QTD_LIN.Value = contabilStore.NomeQuantidadeTotalArquivo;
            NOME.Value = contabilStore.Entidade.RazaoSocial.ToUpper();
            DT_INI_ESCR.Value = contabilStore.DataInicial;
            DT_FIN_ESCR.Value = contabilStore.DataFinal;
        }

        private void AddRecords()
        {
            // Children are appended in the order they are added here, so J930 comes before J935.
            AddRecord(new RegistroJ930(contabilStore));
            AddRecord(new RegistroJ935(contabilStore));
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent line goes first so the children follow it in the output, and the children
            // receive no parent keys.
            AppendLine(stringBuilder);
            //Instaciados Registros Filhos
            foreach (var registro in this.Registros)
            {
                registro.Append(stringBuilder);
            }
        }

        private void AddFields()
        {
            AddField(DNRC_ENCER);
            AddField(NUM_ORD);
            AddField(NAT_LIVRO);
            AddField(NOME);
            AddField(QTD_LIN);
            AddField(DT_INI_ESCR);
            AddField(DT_FIN_ESCR);
        }
    }
}
