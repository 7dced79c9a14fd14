using System;

namespace GaldeZa.DI.Sped.Models
{
	public class PlanoConta
	{
		public DateTime DataAlteracao { get; set; }

		/// <summary>
		/// Código Natureza da Conta – campo 04 do Plano de Contas
		/// </summary>
		public string CodigoNatureza { get; set; }

		/// <summary>
		/// S = Sintética e A = Analítica
		/// </summary>
		public char IndicadorTipoConta { get; set; }

		/// <summary>
		/// Quantidade de clase
		/// </summary>
		public short Nivel { get; set; }

		/// <summary>
		/// Numero da Conta
		/// </summary>
		public string CodigoConta { get; set; }

		/// <summary>
		/// Nome da Conta
		/// </summary>
		public string NomeConta { get; set; }

		public string CodigoContaReferencia { get; set; }

		public string CnpjEstabelecimento { get; set; }

		public string NaturezaReceita { get; set; }

		/// <summary>
		/// Indica se a conta cosrrente e de receita sujeita a regime de coparticipação PIS/COFINS.
		/// </summary>
		public string RegCaixa { get; set; }
	}

	/// <summary>
	/// Account row carrying prior, initial, credit and debit balances.
	/// </summary>
	public class PlanoContaComSaldo
	{
		public string Computador { get; set; }
		public int Usuario { get; set; }
		public int Entidade { get; set; }
		public DateTime DataCadastro { get; set; }
		public string AccountName { get; set; }
		public string FatherNum { get; set; }
		public string ActType { get; set; }
		public string PosTable { get; set; }
		public int Levels { get; set; }
		public int GroupMask { get; set; }
		public string NatAccount { get; set; }
		public string Account { get; set; }
		public decimal SldAnterior { get; set; }
		public int GrpLine { get; set; }
		public decimal SaldoInicial { get; set; }
		public decimal Credit { get; set; }
		public decimal Debit { get; set; }
	}

	public static class PlanoContaExtentiosn
	{
		public static char TipoConta(this PlanoContaComSaldo plano)
		{
			// Only the exact, case-sensitive "Y" is analytic; any other value is synthetic. A null
			// PosTable throws.
			return plano.PosTable.Equals("Y") ? Consts.ContaContabilAnalitica : Consts.ContaContabilSintetica;
		}

		public static bool IsContaConsRegCaixaCompensacao(this PlanoConta conta)
		{
			// Only the exact "S" counts; null or "s" gives false.
			return conta.RegCaixa == "S";
		}
	}

	public class PlanoContaComValorDaConta
	{
		public string Account { get; set; }
		public decimal ValorDaConta { get; set; }
	}
}
