namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    #region Namespace

    using System.Linq;
    using System.Linq.Expressions;
    using Sped.Campos;
    using Entidades;
    using Sped;
    using Tipos;

    #endregion

    /// <summary>
    /// COD_DOC_IMP  Código do documento de Importação
    /// NUM_DOC_IMP  Numero do documento de importação
    /// VL_PIS_IMP   Valor do PIS/Pasep incidente na Importação.
    /// VL_COFINS_IMP  Valor do COFINS incidente na Importação.
    /// NUM_ACDRAW Número do ato concessório de Drawback.
    /// </summary>
    public class RegistroC120 : Registro
    {

        #region Properties

        private readonly Alpha _tipoDocumento = new Alpha("COD_DOC_IMP", 255, false);

        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC_IMP", 255, false);

        private readonly Numerico _valorPis = new Numerico("VL_PIS_IMP", 19, false, false, 2);

        private readonly Numerico _valorCofins = new Numerico("VL_COFINS_IMP", 19, false, false, 2);

        private readonly Alpha _numeroDrawBack = new Alpha("NUM_DOC_IMP", 255, false);

        #endregion

        #region Constructors

        public RegistroC120() : base("C120")
        {
           
            AddField(_tipoDocumento);

            AddField(_numeroDocumento);

            AddField(_valorPis);

            AddField(_valorCofins);

            AddField(_numeroDrawBack);
        }
        

        #endregion

        #region Methods
        

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the parent key's import movements are considered; if there are none, the loop
            // below does not run and no C120 line is written.
            IQueryable<MovimentoContrib> movimentoContribs = chaveRegistroSuperior
                                                                .ChaveSuperiorComoMovimentoContribs()
                                                                .SomenteImportacao();
         
            // One C120 line per distinct import document number; the PIS and COFINS values of all
            // movements sharing that number are summed into it.
            foreach (var movimentosImportacao in movimentoContribs.GroupBy(c => new { c.NumeroDocumentoImportacao }))
            {
                // Tipo do documento de Importação
                // Documento Normal
                _tipoDocumento.Value = Consts.DocumentoImportacaoNormal;

                // Symbols and accents are stripped from the document number before it is written.
                _numeroDocumento.Value = movimentosImportacao.Key.NumeroDocumentoImportacao.NoSimbols().NoAccents();

                // Valor do PIS/Pasep incidente na importação

                _valorPis.Value = movimentosImportacao.Sum(c => c.ValorPIS);

                // Valor do COFINS incidente na importação
                _valorCofins.Value =  movimentosImportacao.Sum(c => c.ValorCOFINS);

                // Writes the current field values as one line; the same field objects are
                // overwritten on the next iteration.
                AppendLine(stringBuilder);
                
            }           
        }

        #endregion
    }
}
