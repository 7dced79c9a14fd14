/*
 * Writes R11 lines through FileHelpers. The generic base owns one FileHelperEngine for its record
 * type, which can append a record to a file or read a whole file back as records. RegistroR11 is
 * both the record layout and the writer. Its Escrever walks the R11 entries of the parameters'
 * Apuracao, overwrites its own properties with each entry and appends itself, so one line is
 * written per entry. Field widths come only from the converters, because the record has an empty
 * delimiter.
 */
using FileHelpers;
using GaldeZa.DI.PER_DCOMP.Dominio;
using GaldeZa.DI.PER_DCOMP.Arquivo;
using TaxOne.Tipos;

namespace GaldeZa.DI.PER_DCOMP.Arquivo.Individual.Registros
{
    public abstract class RegistroPER_DCOMP<T> : IRegistroPER_DCOMP where T : class 
    {
        /// <summary>
        /// FieldHidden keeps the engine out of the record layout of the derived record classes.
        /// </summary>
        [FileHelpers.FieldHidden]
        private FileHelperEngine<T> _engine;

        public RegistroPER_DCOMP()
        {
            this._engine = new FileHelperEngine<T>();
        }

        /// <summary>
        /// AppendToFile adds to the end of the file, so lines from earlier calls stay in place.
        /// </summary>
        protected void EscreverLinha(string file,T record)
        {
            _engine.AppendToFile(file, record);
        }

        public object[] ObterDadosArquivo(string nomeArquivo)
        {
            var test = _engine.ReadFile(nomeArquivo);
            return test;
        }

        public abstract void Escrever(string nomeArquivo);
    }

    /// <summary>
    /// With an empty delimiter the fields are joined with nothing between them. When every field
    /// fills its width, the line is 112 characters (3+14×3+4+2+1+4+14×4).
    /// </summary>
    [FileHelpers.DelimitedRecord("")]
    public class RegistroR11 : RegistroPER_DCOMP<RegistroR11>
    {
        [FieldHidden] private readonly ParametrosPERDCOMP _parametros;
 
        public RegistroR11(ParametrosPERDCOMP parametros)
        {
            _parametros = parametros;
        }

        public RegistroR11()
        {
        }

        [FieldConverter(typeof(StringConverter), 3)]
        public string Tipo { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjDeclarante { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjSucedida { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjEstabelecimentoDetentorCredito { get; set; }

        [FieldConverter(typeof(IntConverter), 4)]
        public int Ano { get; set; }

        [FieldConverter(typeof(IntConverter), 2)]
        public int Mes { get; set; }

        [FieldConverter(typeof(IntConverter), 1)]
        public int PeriodoApuracao { get; set; }

        [FieldConverter(typeof(StringConverter), 4)]
        public string Cfop { get; set; }

        [FieldConverter(typeof(DecimalConverter), 14, 2)]
        public decimal BaseCalculo { get; set; }

        [FieldConverter(typeof(DecimalConverter), 14, 2)]
        public decimal IpiCreditado { get; set; }

        [FieldConverter(typeof(DecimalConverter), 14, 2)]
        public decimal IsentasNaoTributadas { get; set; }

        [FieldConverter(typeof(DecimalConverter), 14, 2)]
        public decimal Outras { get; set; }


        public override void Escrever(string nomeArquivo)
        {
            // Needs the constructor that takes parameters; with an empty list no line is appended.
            foreach (var item in _parametros.Apuracao.RegistrosR11)
            {
                Tipo = "R11";
                CnpjDeclarante = item.CNPJDeclarante.NoSimbols();
                CnpjSucedida = item.CNPJSucedida.NoSimbols();
                CnpjEstabelecimentoDetentorCredito = item.CNPJEstabelecimento.NoSimbols();
                Ano = item.AnoApuracao;
                Mes = item.MesApuracao;
                PeriodoApuracao = item.DecendioQuinzenaApuracao;
                Cfop = item.CFOP;
                BaseCalculo = item.BaseCalculo;
                IpiCreditado = item.IPICreditado;
                IsentasNaoTributadas = item.IsentasNaoTributadas;
                Outras = item.Outras;

                // Passes the same instance on each pass, so the engine writes the values just
                // assigned above.
                EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
