/*
 * Fills database staging data for one establishment and period by running stored-procedure
 * objects, then reads some of it back into memory. Each constructor takes a different path. The
 * blocoPeriodoId constructor resolves the current user and, unless somenteEstoque is true, runs a
 * fixed chain of procedures. The carregarDadosEstoque constructor runs the item, inventory and
 * previous-month movement procedures, then reads the Inventario rows for this machine and user and
 * folds them into EstoqueEscriturado. CarregarItensK220 stands alone: it runs its own procedure
 * and queries the matching table, whichever constructor built the instance.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Enums;
using GaldeZa.DI.Producao;
using GaldeZa.DI.Script;
using GaldeZa.DI.Script.SpedFiscal;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Sped.Repositories
{
	public class MovimentoProducaoRepositorioCustomizado : DataReaderRepositoryBase, IMovimentoProducaoCustomizadoRepository
	{
		public const string DocNum = "OWOR_DocNum";

		/// <summary>
		/// Set only on the inventory path; on the other constructor path it stays null.
		/// </summary>
		private Parametros _parametros;

		/// <summary>
		/// Resolved from the connection's user name and company database. USERID is passed to every
		/// custom procedure, and InternalK scopes the Inventario rows read back.
		/// </summary>
		private User _user;

		public List<Inventario> SaldoFinalDoProduto { get; set; }

		/// <summary>
		/// Built by PreencherSaldoFinal; it stays null unless the carregarDadosEstoque constructor
		/// ran with true.
		/// </summary>
		public List<MovimentoProducao> EstoqueEscriturado { get; set; }

		/// <summary>
		/// Only the user lookup runs unconditionally here; with somenteEstoque true, no procedure
		/// executes and the instance just carries _user.
		/// </summary>
		public MovimentoProducaoRepositorioCustomizado(
			int estabelecimento, 
			DateTime dataInicial,
			DateTime dataFinal,
			bool somenteEstoque,
			int blocoPeriodoId)
		{
			var conn = Connection.Instance;

			// Must come before GetDadosCustomizados, because every procedure call there reads
			// _user.USERID.
			_user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);

			GetDadosCustomizados(estabelecimento, dataInicial, dataFinal, somenteEstoque, blocoPeriodoId);
		}

		public MovimentoProducaoRepositorioCustomizado(
			int estabelecimento,
			DateTime dataInicial,
			DateTime dataFinal,
			bool somenteEstoque,
			bool carregarDadosEstoque)
		{
			// Returning here leaves _user, _parametros and EstoqueEscriturado unset, so the
			// instance is then only useful for CarregarItensK220, which needs none of them.
			if (!carregarDadosEstoque) return;

			var conn = Connection.Instance;

			_user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);

			GetDadosItensInventarioEstoque(estabelecimento, dataInicial, dataFinal, somenteEstoque);
		}

		/// <summary>
		/// Nothing these procedure objects return is read here; the data consumed afterwards comes
		/// from the Inventario table in ObterSaldoFinalDoProduto. The steps run in sequence, with
		/// the table read last. somenteEstoque is only stored in _parametros and does not change
		/// which procedures run.
		/// </summary>
		private void GetDadosItensInventarioEstoque(int estabelecimento, DateTime dataInicial, DateTime dataFinal, bool somenteEstoque)
		{
			_parametros = ObterParametros(estabelecimento, dataInicial, dataFinal, somenteEstoque);

			var sp0008 = DBGaldeZa.CreateObject<sp0008_GetItens>();
			sp0008.Entidade = estabelecimento;
			sp0008.Execute(true);

			// Inventory is requested as of dataFinal, while the movement procedure below covers
			// the month before it.
			var sp0007_1 = DBGaldeZa.CreateObject<sp0007_1_GetInventario>();
			sp0007_1.Entidade = estabelecimento;
			sp0007_1.Data = dataFinal;
			sp0007_1.Execute(true);

			// A dataFinal anywhere in March gives the first and last day of February of the same
			// year; one in January gives December of the previous year.
			var datasPeriodoAnterior = ObterDatasDoPeriodoAnterior(dataFinal);

			var sp0700 = DBGaldeZa.CreateObject<sp0700_GetMovimentoEstoque>();
			sp0700.Entidade = estabelecimento;
			sp0700.DataInicio = datasPeriodoAnterior.Item1;
			sp0700.DataFim = datasPeriodoAnterior.Item2;
			sp0700.Execute(true);

			ObterSaldoFinalDoProduto(_parametros);
		}

		private void GetDadosCustomizados(
			int estabelecimento, 
			DateTime dataInicial, 
			DateTime dataFinal, 
			bool somenteEstoque,
			int blocoPeriodoId)
		{
			// With somenteEstoque true, this path does nothing beyond the user lookup already
			// done.
			if (!somenteEstoque)
			{
				ObterDadosCustomizados(estabelecimento, dataInicial, dataFinal, blocoPeriodoId);
			}
		}

		/// <summary>
		/// Runs fourteen procedure objects one after another, each given the same establishment,
		/// date range, user id and period id. The order follows the record labels in the error
		/// messages (230, 235, 210, 215, 250, 255, 260, 265, 270, 275, 280, 290, 291, 292), not the
		/// numeric order of the procedure names. A failure stops the chain, and the procedures
		/// already run are not undone here.
		/// </summary>
		private void ObterDadosCustomizados(
			int estabelecimento, 
			DateTime dataInicial, 
			DateTime dataFinal, 
			int blocoPeriodoId)
		{
			var sp0144 = DBGaldeZa.CreateObject<sp0144_SFD_BlK_230_Customizado>();
			sp0144.Entidade = estabelecimento;
			sp0144.DataInicio = dataInicial;
			sp0144.DataFim = dataFinal;
			sp0144.Usuario = _user.USERID;
			sp0144.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0144.Execute(true);
			}
			catch (Exception ex)
			{
				// string.Format calls ex.ToString(), so the new message carries the original
				// exception type, message and stack trace as text. The original is not attached as
				// InnerException.
				throw new Exception(string.Format("Erro ao executar procedure K230 - [{0}]", ex));
			}

			var sp0145 = DBGaldeZa.CreateObject<sp0145_SFD_BlK_235_Customizado>();
			sp0145.Entidade = estabelecimento;
			sp0145.DataInicio = dataInicial;
			sp0145.DataFim = dataFinal;
			sp0145.Usuario = _user.USERID;
			sp0145.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0145.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K235 - [{0}]", ex));
			}

			var sp0146 = DBGaldeZa.CreateObject<sp0146_SFD_BlK_210_Customizado>();
			sp0146.Entidade = estabelecimento;
			sp0146.DataInicio = dataInicial;
			sp0146.DataFim = dataFinal;
			sp0146.Usuario = _user.USERID;
			sp0146.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0146.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K210 - [{0}]", ex));
			}

			var sp0147 = DBGaldeZa.CreateObject<sp0147_SFD_BlK_215_Customizado>();
			sp0147.Entidade = estabelecimento;
			sp0147.DataInicio = dataInicial;
			sp0147.DataFim = dataFinal;
			sp0147.Usuario = _user.USERID;
			sp0147.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0147.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K215 - [{0}]", ex));
			}

			var sp0148 = DBGaldeZa.CreateObject<sp0148_SFD_BlK_250_Customizado>();
			sp0148.Entidade = estabelecimento;
			sp0148.DataInicio = dataInicial;
			sp0148.DataFim = dataFinal;
			sp0148.Usuario = _user.USERID;
			sp0148.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0148.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K250 - [{0}]", ex));
			}

			var sp0149 = DBGaldeZa.CreateObject<sp0149_SFD_BlK_255_Customizado>();
			sp0149.Entidade = estabelecimento;
			sp0149.DataInicio = dataInicial;
			sp0149.DataFim = dataFinal;
			sp0149.Usuario = _user.USERID;
			sp0149.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0149.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K255 - [{0}]", ex));
			}

			var sp0158 = DBGaldeZa.CreateObject<sp0158_SFD_BlK_260_Customizado>();
			sp0158.Entidade = estabelecimento;
			sp0158.DataInicio = dataInicial;
			sp0158.DataFim = dataFinal;
			sp0158.Usuario = _user.USERID;
			sp0158.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0158.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K260 - [{0}]", ex));
			}

			var sp0159 = DBGaldeZa.CreateObject<sp0159_SFD_BlK_265_Customizado>();
			sp0159.Entidade = estabelecimento;
			sp0159.DataInicio = dataInicial;
			sp0159.DataFim = dataFinal;
			sp0159.Usuario = _user.USERID;
			sp0159.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0159.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K265 - [{0}]", ex));
			}

			var sp0150 = DBGaldeZa.CreateObject<sp0150_SFD_BlK_270_Customizado>();
			sp0150.Entidade = estabelecimento;
			sp0150.DataInicio = dataInicial;
			sp0150.DataFim = dataFinal;
			sp0150.Usuario = _user.USERID;
			sp0150.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0150.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K270 - [{0}]", ex));
			}

			var sp0151 = DBGaldeZa.CreateObject<sp0151_SFD_BlK_275_Customizado>();
			sp0151.Entidade = estabelecimento;
			sp0151.DataInicio = dataInicial;
			sp0151.DataFim = dataFinal;
			sp0151.Usuario = _user.USERID;
			sp0151.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0151.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K275 - [{0}]", ex));
			}

			var sp0160 = DBGaldeZa.CreateObject<sp0160_SFD_BlK_280_Customizado>();
			sp0160.Entidade = estabelecimento;
			sp0160.DataInicio = dataInicial;
			sp0160.DataFim = dataFinal;
			sp0160.Usuario = _user.USERID;
			sp0160.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0160.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure K280 - [{0}]", ex));
			}

			var sp0161 = DBGaldeZa.CreateObject<sp0161_SFD_BlK_290_Customizado>();
			sp0161.Entidade = estabelecimento;
			sp0161.DataInicio = dataInicial;
			sp0161.DataFim = dataFinal;
			sp0161.Usuario = _user.USERID;
			sp0161.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0161.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure 290 - [{0}]", ex));
			}

			var sp0162 = DBGaldeZa.CreateObject<sp0162_SFD_BlK_291_Customizado>();
			sp0162.Entidade = estabelecimento;
			sp0162.DataInicio = dataInicial;
			sp0162.DataFim = dataFinal;
			sp0162.Usuario = _user.USERID;
			sp0162.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0162.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure 291 - [{0}]", ex));
			}

			var sp0163 = DBGaldeZa.CreateObject<sp0163_SFD_BlK_292_Customizado>();
			sp0163.Entidade = estabelecimento;
			sp0163.DataInicio = dataInicial;
			sp0163.DataFim = dataFinal;
			sp0163.Usuario = _user.USERID;
			sp0163.BlocoKPeriodoId = blocoPeriodoId;

			try
			{
				sp0163.Execute(true);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Erro ao executar procedure 292 - [{0}]", ex));
			}
		}

		/// <summary>
		/// Runs the procedure first and then queries the table, so the returned rows reflect that
		/// run for the same entity and period id. It does not use _user or _parametros.
		/// </summary>
		public List<Blocok220_Customizado> CarregarItensK220(
			int pEntidade,
			DateTime pDataIni,
			DateTime pDataFin,
			int pBlocoKPeriodoId)
		{
			var sp1352 = DBGaldeZa.CreateObject<sp_1352_Blocok220_Customizado>();
			sp1352.Entidade = pEntidade;
			sp1352.DataInicial = pDataIni;
			sp1352.DataFinal = pDataFin;
			sp1352.BlocoKPeriodoId = pBlocoKPeriodoId;
			sp1352.Execute(true);

			var table = DBGaldeZa.CreateObject<Blocok220_Customizado>();
			var query = new TableQuery(table, false);

			query.Where.Add(new QueryParam(
				table.Collumns[Blocok220_Customizado.FieldsName.Entidade],
				eCondition.Equals,
				pEntidade));

			// Both date bounds are inclusive, so rows dated exactly pDataIni or pDataFin are
			// returned.
			query.Where.Add(new QueryParam(
				table.Collumns[Blocok220_Customizado.FieldsName.DataMovimentacao],
				eCondition.GreaterEqual,
				pDataIni));

			query.Where.Add(new QueryParam(
				table.Collumns[Blocok220_Customizado.FieldsName.DataMovimentacao],
				eCondition.LessEqual,
				pDataFin));

			query.Where.Add(new QueryParam(
				table.Collumns[Blocok220_Customizado.FieldsName.BlocoKPeriodoId],
				eCondition.Equals,
				pBlocoKPeriodoId));

			return table.FillCollection<Blocok220_Customizado>(query).ToList();
		}

		private Tuple<DateTime, DateTime> ObterDatasDoPeriodoAnterior(DateTime dataFinal)
		{
			var dadaInicialLocal = dataFinal.AddMonths(-1);
			var diaInicial = 1;

			// DaysInMonth gives 28 or 29 for February depending on the year, so the end date is
			// always the real last day of the month.
			return new Tuple<DateTime, DateTime>(new DateTime(dadaInicialLocal.Year, dadaInicialLocal.Month, diaInicial), new DateTime(dadaInicialLocal.Year, dadaInicialLocal.Month, DateTime.DaysInMonth(dadaInicialLocal.Year, dadaInicialLocal.Month)));
		}

		/// <summary>
		/// Reads the inventory rows for the entity, the current machine name and the user's
		/// InternalK, then aggregates them. The same user on another machine matches a different
		/// set of rows.
		/// </summary>
		private void ObterSaldoFinalDoProduto(Parametros parametros)
		{
			var tableInventario = DBGaldeZa.CreateObject<Inventario>();
			var query = new TableQuery(tableInventario, false);

			query.Where.Add(new QueryParam(
				  tableInventario.Collumns[Inventario.FieldsName.Entidade],
				  eCondition.Equals,
				  parametros.Entidade.ID));

			// Environment.MachineName is the local computer's NetBIOS name, so the filter depends
			// on where the code runs.
			query.Where.Add(new QueryParam(
				  tableInventario.Collumns[Inventario.FieldsName.Computador],
				  eCondition.Equals,
				  System.Environment.MachineName));

			query.Where.Add(new QueryParam(
				  tableInventario.Collumns[Inventario.FieldsName.Usuario],
				  eCondition.Equals,
				  _user.InternalK));

			// Leading zeros in C# integer literals are still decimal, so this list is 0 to 6 plus
			// 10. Type codes 7, 8 and 9, and any other values, are excluded.
			query.Where.Add(new QueryParam(
				  tableInventario.Collumns[Inventario.FieldsName.TipoItem],
				  eCondition.In,
				  new List<int> { 00, 01, 02, 03, 04, 05, 06, 10 }));

			var inventarios = tableInventario.FillCollection<Inventario>(query);

			PreencherSaldoFinal(inventarios, parametros);
		}

		/// <summary>
		/// Rows are grouped by item together with the participant identity fields, and Qtd is
		/// summed per group; only groups whose total exceeds zero become entries. For example, rows
		/// with Qtd 3 and 2 give one entry with SaldoItem 5, while 5 and -5 sum to 0 and are
		/// dropped. Address fields outside the key take the per-field Max, so Endereco and Numero
		/// may come from different rows of the same group.
		/// </summary>
		private void PreencherSaldoFinal(List<Inventario> inventarios, Parametros parametros)
		{
			var saldoFinal = inventarios
				.GroupBy(inv => new
				{
					inv.Item,
					inv.Descricao,
					inv.TipoItem,
					inv.BPCode,
					inv.CardName,
					inv.CodPropriedade,
					inv.CNPJ,
					inv.IE,
					inv.CPF,
					inv.SUFRAMA,
					inv.UF,
					inv.PkAddres,
					inv.Pais,
				})
				.Select(x => new
				{
					x.Key.Item,
					x.Key.Descricao,
					x.Key.TipoItem,
					x.Key.BPCode,
					x.Key.CardName,
					x.Key.CodPropriedade,
					x.Key.CNPJ,
					x.Key.IE,
					x.Key.CPF,
					x.Key.SUFRAMA,
					x.Key.UF,
					x.Key.PkAddres,
					Municipio = x.Max(c => c.Municipio),
					Endereco = x.Max(c => c.Endereco),
					Numero = x.Max(c => c.Numero),
					Complemento = x.Max(c => c.Complemento),
					Bairro = x.Max(c => c.Bairro),
					Cep = x.Max(c => c.Cep),
					x.Key.Pais,
					CodIBGE = x.Max(c => c.CodIBGE),
					Qtd = x.Sum(c => c.Qtd),
					VlTotal = x.Sum(c => c.VlTotal),
				}).ToList().Where(c => c.Qtd > 0);

			// A new list is created on every call, so earlier contents are replaced rather than
			// appended to.
			EstoqueEscriturado = new List<MovimentoProducao>();

			foreach (var item in saldoFinal)
			{
				var movProd = new MovimentoProducao();
				movProd.DataInicioOP = parametros.DataInicial;
				movProd.DataFimOP = parametros.DataFinal;
				// Both the input and the produced name take the same item description, because
				// each entry here is a stock balance rather than a production order.
				movProd.ItemNameInsumo = item.Descricao;
				movProd.ItemNameProduzido = item.Descricao;
				movProd.SaldoItem = item.Qtd;
				movProd.TipoItem = item.TipoItem.To<int>();
				movProd.IndicadorEstoque = ObterEstoque(item.CodPropriedade);
				movProd.ItemCodeSaldo = item.Item;

				// CNPJ and CPF are passed without symbols only for building the participant code;
				// the Cnpj and BPCPF fields below keep the values as read.
				movProd.CodigoParticipante = ObterParticipante(StringExtentions.NoSimbols(item.CNPJ), StringExtentions.NoSimbols(item.CPF), item.UF, parametros.Entidade.OrigemParticipante, item.BPCode);
				movProd.NomeParticipante = item.CardName;

				movProd.Cnpj = item.CNPJ;
				movProd.BPCPF = item.CPF;
				movProd.SUFRAMA = item.SUFRAMA;
				movProd.InscricaoEstadual = item.IE;
				movProd.UF = item.UF;
				movProd.PkAddres = item.PkAddres;
				movProd.Municipio = item.Municipio;
				movProd.Endereco = item.Endereco;
				movProd.Numero = item.Numero;
				movProd.Complemento = item.Complemento;
				movProd.Bairro = item.Bairro;
				movProd.Cep = item.Cep;
				movProd.Pais = item.Pais;
				movProd.CodIBGE = item.CodIBGE;
				movProd.BPCode = item.BPCode;

				EstoqueEscriturado.Add(movProd);
			}
		}

		/// <summary>
		/// Only origin 1 looks at the documents: a non-empty CNPJ wins, otherwise a non-empty CPF
		/// is joined with the UF, for example "11122233344" and "SP" give "11122233344SP". With any
		/// other origin, or when both documents are empty, bpCode is returned.
		/// </summary>
		private string ObterParticipante(string cnpj, string cpf, string uf, int entidadeOrigemParticipante, string bpCode)
		  => entidadeOrigemParticipante == 1 && !string.IsNullOrEmpty(cnpj) ? cnpj
				: entidadeOrigemParticipante == 1 && !string.IsNullOrEmpty(cpf) ? cpf + uf
				: bpCode;

		/// <summary>
		/// Only "1" and "2" are matched exactly; any other value, including null or an empty
		/// string, falls to the third indicator.
		/// </summary>
		private IndicadorEstoqueEnum ObterEstoque(string codPropriedade)
		{
			switch (codPropriedade)
			{
				case "1": return IndicadorEstoqueEnum.PropriedadeDoInformanteEmSeuPoder;
				case "2": return IndicadorEstoqueEnum.PropriedadeDoInformateEmPosseDeTerceiros;
				default: return IndicadorEstoqueEnum.PropriedadeDeTerceirosEmPosseDoInformante;
			}
		}

		/// <summary>
		/// The Entidade loaded here supplies ID for the Inventario filter and OrigemParticipante
		/// for ObterParticipante.
		/// </summary>
		private Parametros ObterParametros(int estabelecimento, DateTime dataInicial, DateTime dataFinal, bool SomenteEstoque)
		{
			return new Parametros
			{
				Entidade = DBGaldeZa.GetByKey<Entidade>(estabelecimento),
				DataInicial = dataInicial,
				DataFinal = dataFinal,
				SomenteStoque = SomenteEstoque
			};
		}

	}
}
