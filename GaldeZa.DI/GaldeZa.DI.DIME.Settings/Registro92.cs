using System.Collections.Generic;
using GaldeZa.DI.DIME;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIME.Settings
{
    /// <summary>
    /// Quadro 92 layout: quadro, then a 3-digit item code taken from Passivo, then a 17-position
    /// value with two decimals.
    /// </summary>
    public class Registro92 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        private readonly Alpha _quadro = new Alpha("quadro", 2, false, true, null);
        private readonly NumericoCodigoIdentificacao _item = new NumericoCodigoIdentificacao("item", 3, true);
        private readonly Numerico _valorTotal = new Numerico("ValorTotal", 17, false, false, scale: 2);

        /// <summary>
        /// "92" is passed to the base as the record type.
        /// </summary>
        public Registro92(IDimeStore dimeStore) : base("92")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        /// <summary>
        /// Account codes for the Passivo lines. They match the CatCode strings the analysis report
        /// reads in Reg.82 (210 through 299). Each value must fit the 3-digit item field.
        /// </summary>
        public enum Passivo
        {

            /// <summary>
            /// Passivo Circulante
            /// </summary>
            Circulante = 210,
            /// <summary>
            /// Fornecedores
            /// </summary>
            Fornecedores = 211,
            /// <summary>
            /// Empréstimos e Financiamentos
            /// </summary>
            EmprestimosFinanciamentos = 213,
            /// <summary>
            /// Outras Contas de Passivo Circulante
            /// </summary>
            OutrasContasPassivoCirculante = 215,
            /// <summary>
            /// Exigível a Longo Prazo
            /// </summary>
            ExigivelLongoPrazo = 230,
            /// <summary>
            /// Resultado de Exercícios Futuros
            /// </summary>
            ResultadoExerciciosFuturos = 240,
            /// <summary>
            /// Passivo Descoberto
            /// </summary>
            PassivoDescoberto = 269,
            /// <summary>
            /// Patriminio Líquido
            /// </summary>
            PatrimonioLiquido = 270,
            /// <summary>
            /// Capital Social
            /// </summary>
            CapitalSocial = 271,
            /// <summary>
            /// Outras Contas de Patriminio Liquido
            /// </summary>
            OutrasContasPatrimonioliquido = 278,
            /// <summary>
            /// Outras Contas de Patriminio Liquido (Valor Negativo)
            /// </summary>
            OutrasContasPatrimonioliquidoValorNegativo = 279,
            /// <summary>
            /// Total do Passivo
            /// </summary>
            TotalPassivo = 299
        };
    }
}
