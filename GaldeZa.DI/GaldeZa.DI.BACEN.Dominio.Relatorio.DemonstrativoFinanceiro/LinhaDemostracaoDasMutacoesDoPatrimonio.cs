/*
 * Plain row types for the financial statement reports. One is a line of the statement of changes
 * in equity with six individual values and account details; the other is a summary line with a
 * single value per account.
 */
namespace GaldeZa.DI.BACEN.Dominio.Relatorio.DemonstrativoFinanceiro
{
    public class LinhaDemostracaoDasMutacoesDoPatrimonio
    {
        

        public string CodigoConta { get; set; }
        public string DescricaoConta { get; set; }
        public int Ordem { get; set; }
        public int Nivel { get; set; }
        public string ContaPai { get; set; }
        /// <summary>
        /// Six decimal columns, from Atual through AnteriorCinco, each holding the individual value
        /// for one period in the order their names give.
        /// </summary>
        public decimal ValorIndividualizadoAtual { get; set; }

        public decimal ValorIndividualizadoAnterior { get; set; }

        public decimal ValorIndividualizadoAnteriorDois { get; set; }

        public decimal ValorIndividualizadoAnteriorTres { get; set; }

        public decimal ValorIndividualizadoAnteriorQuatro { get; set; }

        public decimal ValorIndividualizadoAnteriorCinco { get; set; }

      
        public string TipoConta { get; set; }

        public int NaturezaConta { get; set; }

        public string IdNotas { get; set; }
        public string Notas { get; set; }


    }

    public class LinhaResumoDemonstrativo
    {
        public string ContaContabil { get; set; }

        public string DescricaoConta { get; set; }

        public decimal Valor { get; set; }

    }
}
