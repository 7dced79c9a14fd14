/*
 * Emits record "08" as one line with three numbers: employee count, payroll expense and labour
 * charges. On each Append these are copied from ParametroGiaMs and then written.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    /// <summary>
    /// REGISTRO 08
    /// </summary>
    public class GeracaoEmprego : RegistroGiaMs
    {                
        /// <summary>
        /// The count field is built with 0 as its last argument, while the two money fields below
        /// use 2.
        /// </summary>
        private readonly NumericoGiaMs _qtdFuncionarios = new NumericoGiaMs("Gia_QtdFuncionarios", 7, true, true, 0);
        private readonly NumericoGiaMs _valorDespesaFolhaPagto = new NumericoGiaMs("Gia_ValorDespesaFolhaPagto", 13, true, true, 2);
        private readonly NumericoGiaMs _valorEncargosTrabalhistas = new NumericoGiaMs("Gia_ValorEncargosTrabalhistas", 13, true, true, 2);

        public GeracaoEmprego() : base("08") 
        {
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_qtdFuncionarios);
            this.AddField(_valorDespesaFolhaPagto);
            this.AddField(_valorEncargosTrabalhistas);
        }

        /// <summary>
        /// All three values come from ParametroGiaMs, which GiaExtentionsMS.AddRecord assigns when
        /// the record is added to a block. A record built and appended without going through
        /// AddRecord has no store to read from.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            _qtdFuncionarios.Value = ParametroGiaMs.QuantidadeFuncionarios;
            _valorDespesaFolhaPagto.Value = ParametroGiaMs.FolhaPagamento;
            _valorEncargosTrabalhistas.Value = ParametroGiaMs.EncargosTrabalhistas;                        
            AppendLine(stringBuilder);
        }

    }
}
