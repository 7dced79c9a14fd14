/*
 * Writes the liabilities and equity lines of balance-sheet record 82, one line per category code,
 * but only when the store's BalancoCheck flag is set. Append walks a fixed list of Passivo codes.
 * For each code it fills the three shared field objects and sums the Amount of the store's entries
 * whose CatCode matches that code. It then emits a line through AppendLine. The constructor
 * registers the fields before any Append call, and the overload that takes movements does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
	public class Registro82 : RegistroDime, IRegistroMovimentoDime
	{
		/// <summary>
		/// Each member's number matches the CatCode text filtered in Append; for example,
		/// Fornecedores = 211 sums entries whose CatCode is "211".
		/// </summary>
		public enum Passivo
		{
			Circulante = 210,
			Fornecedores = 211,
			EmprestimosFinanciamentos = 213,
			OutrasContasPassivoCirculante = 215,
			ExigivelLongoPrazo = 230,
			ResultadoExerciciosFuturos = 240,
			PassivoDescoberto = 269,
			PatrimonioLiquido = 270,
			CapitalSocial = 271,
			OutrasContasPatrimonioliquido = 278,
			OutrasContasPatrimonioliquidoValorNegPassivo = 279,
			TotalPassivo = 299,
		}

		/// <summary>
		/// Supplies the BalancoCheck flag and the entries that are summed for each category.
		/// </summary>
		private readonly IDimeStore _dimeStore;
		/// <summary>
		/// The same three field objects are reused for every line that Append writes, so their
		/// values are overwritten on each iteration.
		/// </summary>
		private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true, null);
		private readonly NumericoCodigoIdentificacaoDmaBa _item = new NumericoCodigoIdentificacaoDmaBa("item", 3, true);
		private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

		public Registro82(IDimeStore dimeStore)
			: base("82")
		{
			_dimeStore = dimeStore;
			AddFields();
		}

		/// <summary>
		/// Called only from the constructor, so each field is registered exactly once per instance.
		/// </summary>
		private void AddFields()
		{
			AddField(_quadro);
			AddField(_item);
			AddField(_valorTotal);
		}

		public override void Append(IStringBuilder stringBuilder)
		{
			// If the store reports no balance, record 82 writes no lines at all.
			if (!_dimeStore.BalancoCheck)
			{
				return;
			}

			// The anonymous array holds a single element, which FirstOrDefault returns. The order
			// of Detalhamentos fixes the order in which the lines are written.
			var fistPassivo = new[] {
				new
				{
					Detalhamentos = new Passivo[] {
						Passivo.Circulante ,
						Passivo.Fornecedores ,
						Passivo.EmprestimosFinanciamentos ,
						Passivo.OutrasContasPassivoCirculante ,
						Passivo.ExigivelLongoPrazo ,
						Passivo.ResultadoExerciciosFuturos ,
						Passivo.PassivoDescoberto ,
						Passivo.PatrimonioLiquido ,
						Passivo.CapitalSocial ,
						Passivo.OutrasContasPatrimonioliquido ,
						Passivo.OutrasContasPatrimonioliquidoValorNegPassivo,
						Passivo.TotalPassivo,
					}
				}
			}.FirstOrDefault();

			if (fistPassivo != null)
			{
				foreach (var item in fistPassivo.Detalhamentos)
				{
					// All three fields are reset on every pass, so no value carries over from the
					// previous category. ValorTotal starts as null and stays null unless it is
					// assigned below.
					_quadro.Value = "82";
					_item.Value = item;
					_valorTotal.Value = null;

					var rels = _dimeStore.RelFinanceiroDocumentAtivoPassivo;

					switch (item)
					{
						// Each case sums Amount over the entries with this code and writes the
						// result only when it is positive. For example, amounts 100 and -30 give
						// 70, which is written. A sum of 0 or less leaves the total null.
						case Passivo.Circulante:
							var circulante = rels
								.Where(c => { return c.CatCode == "210"; })
								.Sum(c => c.Amount);
							if (circulante > 0)
							{
								_valorTotal.Value = circulante;
							}
							break;
						case Passivo.Fornecedores:
							var fornecedores = rels
								.Where(c => { return c.CatCode == "211"; })
								.Sum(c => c.Amount);
							if (fornecedores > 0)
							{
								_valorTotal.Value = fornecedores;
							}
							break;
						case Passivo.EmprestimosFinanciamentos:
							var emprestimos = rels
								.Where(c => { return c.CatCode == "213"; })
								.Sum(c => c.Amount);
							if (emprestimos > 0)
							{
								_valorTotal.Value = emprestimos;
							}
							break;
						case Passivo.OutrasContasPassivoCirculante:
							var outrasContasPassivoCirculante = rels
								.Where(c => { return c.CatCode == "215"; })
								.Sum(c => c.Amount);
							if (outrasContasPassivoCirculante > 0)
							{
								_valorTotal.Value = outrasContasPassivoCirculante;
							}
							break;
						case Passivo.ExigivelLongoPrazo:
							var exigivelLongoPrazo = rels
								.Where(c => { return c.CatCode == "230"; })
								.Sum(c => c.Amount);
							if (exigivelLongoPrazo > 0)
							{
								_valorTotal.Value = exigivelLongoPrazo;
							}
							break;
						case Passivo.ResultadoExerciciosFuturos:
							var resultadoExerciciosFuturos = rels
								.Where(c => { return c.CatCode == "240"; })
								.Sum(c => c.Amount);
							if (resultadoExerciciosFuturos > 0)
							{
								_valorTotal.Value = resultadoExerciciosFuturos;
							}
							break;
						case Passivo.PassivoDescoberto:
							var passivoDescoberto = rels
								.Where(c => { return c.CatCode == "269"; })
								.Sum(c => c.Amount);
							if (passivoDescoberto > 0)
							{
								_valorTotal.Value = passivoDescoberto;
							}
							break;
						case Passivo.PatrimonioLiquido:
							var patrimonioLiquido = rels
								.Where(c => { return c.CatCode == "270"; })
								.Sum(c => c.Amount);
							if (patrimonioLiquido > 0)
							{
								_valorTotal.Value = patrimonioLiquido;
							}
							break;
						case Passivo.CapitalSocial:
							var capitalSocial = rels
								.Where(c => { return c.CatCode == "271"; })
								.Sum(c => c.Amount);
							if (capitalSocial > 0)
							{
								_valorTotal.Value = capitalSocial;
							}
							break;
						case Passivo.OutrasContasPatrimonioliquido:
							var outrasContasPatrimonioliquido = rels
								.Where(c => { return c.CatCode == "278"; })
								.Sum(c => c.Amount);
							if (outrasContasPatrimonioliquido > 0)
							{
								_valorTotal.Value = outrasContasPatrimonioliquido;
							}
							break;
						case Passivo.OutrasContasPatrimonioliquidoValorNegPassivo:
							var outrasPatrimonioliquidoValorNegPassivo = rels
								.Where(c => { return c.CatCode == "279"; })
								.Sum(c => c.Amount);
							if (outrasPatrimonioliquidoValorNegPassivo > 0)
							{
								_valorTotal.Value = outrasPatrimonioliquidoValorNegPassivo;
							}
							break;
						// Unlike the other cases, this total is written even when it is zero or
						// negative. When no entries match, Sum returns 0, so 0 is written.
						case Passivo.TotalPassivo:
							_valorTotal.Value = rels
								.Where(c => { return c.CatCode == "299"; })
								.Sum(c => c.Amount);
							break;
					}
					
					
					// A line is appended for every category, including those whose total stayed
					// null.
					AppendLine(stringBuilder, null);
				}
			}
		}

		/// <summary>
		/// This interface overload writes nothing for record 82, whatever movements it is given.
		/// </summary>
		public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
		{
		}
	}
}
