/*
 * Defines fixed-layout records that append themselves to a text file through FileHelpers.
 * RegistroBacenCOSIF<T> holds a FileHelperEngine<T>, and each subclass is its own record type: it
 * fills its public properties and passes itself to EscreverLinha, one appended line per call.
 * RegistroDadosAPartir03_2022 writes one line per account group of the chosen TipoRegistro, and
 * RegistroControleFinal writes a closing line whose count assumes those lines plus two.
 */
using FileHelpers;
using System;
using System.Linq;
using GaldeZa.DI.COSIF.Dominio;
using TaxOne.Tipos;

namespace GaldeZa.DI.COSIF.Arquivo.Registros
{
    public abstract class RegistroBacenCOSIF<T> : IRegistroCosif where T : class
    {
        [FieldHidden]
        private FileHelperEngine<T> _engine;

        public RegistroBacenCOSIF()
        {
            _engine = new FileHelperEngine<T>();
        }

        /// <summary>
        /// Appends the record as one line after whatever the file already holds.
        /// </summary>
        protected void EscreverLinha(string file, T record)
        {
            _engine.AppendToFile(file, record);
        }

        public abstract void Escrever(string nomeArquivo);
    }

    /// <summary>
    /// The empty delimiter writes fields back to back, so their place in the line comes from
    /// declaration order and the converter arguments. The first numeric arguments add up to 71
    /// (2+6+63), the same as in the data record (10+4+18+1+38).
    /// </summary>
    [DelimitedRecord("")]
    public class RegistroControleFinal : RegistroBacenCOSIF<RegistroControleFinal>, IRegistroCosif
    {
        [FieldHidden]
        private ParametrosBacenCOSIF _parametros;

        [FieldConverter(typeof(Converter.StringConverter), 2)]
        public string IdentificacaoRegistro { get; set; } = "@1";

        public RegistroControleFinal(ParametrosBacenCOSIF parametros)
        {
            _parametros = parametros;
        }

        /// <summary>
        /// Leaves _parametros null, so only the other constructor gives a record that can run
        /// Escrever.
        /// </summary>
        public RegistroControleFinal() { }

        [FieldConverter(typeof(Converter.IntConverter), 6)]
        public int NumeroRegistros { get; set; }

        [FieldConverter(typeof(Converter.StringConverter), 63)]
        public string Filler1 { get; set; }


        public override void Escrever(string nomeArquivo)
        {
            // Counts every line of the file: one per data group, plus the identification line and
            // this one. With 5 groups under Registro4010 the value is 7; any other type gives 2.
            NumeroRegistros = ObterTotalRegistrosPeloTipo() + 2;
            EscreverLinha(nomeArquivo, this);
        }

        /// <summary>
        /// Must mirror RegistroDadosAPartir03_2022.Escrever: the same collection per type, and zero
        /// where no data lines are written.
        /// </summary>
        private int ObterTotalRegistrosPeloTipo()
        {
            switch (_parametros.TipoRegistro)
            {
                case TipoRegistroBacenEnum.Registro4010:
                    return _parametros.CosifApuracao.CosifBalancetesArquivo.Count;
                case TipoRegistroBacenEnum.Registro4016:
                    return _parametros.CosifApuracao.CosifBalancosArquivo.Count;
                default:
                    return 0;
            }
        }
    }

    [DelimitedRecord("")]
    public class RegistroDadosAPartir03_2022 : RegistroBacenCOSIF<RegistroDadosAPartir03_2022>, IRegistroCosif
    {
        [FieldHidden]
        private ParametrosBacenCOSIF _parametros;

        public RegistroDadosAPartir03_2022(ParametrosBacenCOSIF parametros)
        {
            _parametros = parametros;
        }

        public RegistroDadosAPartir03_2022() { }

        [FieldConverter(typeof(Converter.StringConverter), 10)]
        public string CodigoConta { get; set; }

        [FieldConverter(typeof(Converter.StringConverter), 4)]
        public string Filler1 { get; set; }

        [FieldConverter(typeof(Converter.DecimalConverter), 18, 2 )]
        public decimal ValorPrimeiraColuna { get; set; }

        [FieldConverter(typeof(Converter.StringConverter), 1)]
        public string SinalPrimeiraColuna { get; set; }

        [FieldConverter(typeof(Converter.DecimalConverter), 38, 2)]
        public decimal Filler2 { get; set; }

        /// <summary>
        /// Unknown types write nothing, matching the zero RegistroControleFinal counts for them.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            switch (_parametros.TipoRegistro)
            {
                case TipoRegistroBacenEnum.Registro4010:
                    EscreverRegistro4010(nomeArquivo);
                    break;
                case TipoRegistroBacenEnum.Registro4016:
                    EscreverRegistro4016(nomeArquivo);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// One instance is reused: each group overwrites the properties and is appended before the
        /// next, so fields not set here keep their earlier values. The sum is written as size plus
        /// sign, so -150.75 becomes 150.75 with "-".
        /// </summary>
        private void EscreverRegistro4010(string nomeArquivo)
        {
            foreach (var balanceteRegistroGrupo in _parametros.CosifApuracao.CosifBalancetesArquivo)
            {
                var somaBalanceteRegistroGrupo = balanceteRegistroGrupo.Sum(c => c.ValorTotalConta);
                CodigoConta = balanceteRegistroGrupo.Key.NoSimbols().ComZerosAEsquerda(10);
                ValorPrimeiraColuna = Math.Abs(somaBalanceteRegistroGrupo);
                SinalPrimeiraColuna = ObterSinal(somaBalanceteRegistroGrupo);
                EscreverLinha(nomeArquivo, this);
            }
        }

        /// <summary>
        /// Same steps as EscreverRegistro4010, over CosifBalancosArquivo.
        /// </summary>
        private void EscreverRegistro4016(string nomeArquivo)
        {
            foreach (var balanceteRegistroGrupo in _parametros.CosifApuracao.CosifBalancosArquivo)
            {
                var somaBalanceteRegistroGrupo = balanceteRegistroGrupo.Sum(c => c.ValorTotalConta);
                CodigoConta = balanceteRegistroGrupo.Key.NoSimbols().ComZerosAEsquerda(10);
                ValorPrimeiraColuna = Math.Abs(somaBalanceteRegistroGrupo);
                SinalPrimeiraColuna = ObterSinal(somaBalanceteRegistroGrupo);
                EscreverLinha(nomeArquivo, this);
            }
        }

        /// <summary>
        /// Zero counts as positive, so an empty or balanced group gets "+".
        /// </summary>
        private string ObterSinal(decimal valor)
        {
            if (valor >= 0)
            {
                return "+";
            }
            else 
            {
                return "-";
            }
        }
    }
}
