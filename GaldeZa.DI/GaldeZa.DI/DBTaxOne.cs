/*
 * Runs the schema and data migrations of the SBO_TaxOne database, and offers static helpers that
 * build, load and save table adapters bound to it. The constructor hooks three handlers into the
 * base DataBaseAdapter. The create handler adds fiscal reports and, on SQL Server, indexes the
 * temporary tables. The before-update handler reshapes tables by dropping, resizing, renaming and
 * re-encrypting, and the after-update handler migrates data and then refreshes reports. Each step
 * runs only when the event's OldVersion is below or at a fixed threshold, and steps run in the
 * order written, not in version order. Many steps branch on Connection.Instance.IsHana for HANA or
 * SQL Server syntax, and many first check that the table or column exists. The static Instance
 * supplies the database name that CreateObject stamps on every adapter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using GaldeZa.DI.DataBaseUpdates;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.FiscalRepotsFormats;
using GaldeZa.DI.TransNotificationValidation;
using TaxOne.Tipos;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.DES_BH;
using GaldeZa.DI.Cat15Text.Cat15;
using GaldeZa.DI.DeclaracaoExportacoes;
using GaldeZa.DI.FCI;
using GaldeZa.DI.NotaModelo22;
using GaldeZa.DI.Nfse;

namespace GaldeZa.DI
{
	public class DBTaxOne : DataBaseAdapter
	{
		/// <summary>
		/// Prefix for the wrapped migration errors. Each catch block formats "errMsg message -
		/// inner - stack" and passes the caught exception as InnerException. The update therefore
		/// stops with both the readable text and the real cause attached.
		/// </summary>
		private const string errMsg = "Ocorreu um erro ao processar alteração no banco de dados.";

		/// <summary>
		/// Shared instance used by the static helpers: CreateObject, DBName and GetByKey all read
		/// its DataBaseName. Because it is a static readonly initializer, the constructor runs and
		/// its event subscriptions exist as soon as the type is first used.
		/// </summary>
		public static readonly DBTaxOne Instance = new DBTaxOne();

		/// <summary>
		/// Sets the database name to SBO_TaxOne and points the base adapter at this assembly. It
		/// then subscribes the handlers the base adapter raises after creation, after an update and
		/// before an update. Every helper adapter later inherits the name set here through
		/// CreateObject.
		/// </summary>
		public DBTaxOne()
		{
			base.DataBaseName = "SBO_TaxOne";
			base.Assembly = System.Reflection.Assembly.GetExecutingAssembly();
			base.OnAfterCreate += new EventHandler<DBEventArgs>(myReports_OnAfterCreateDataBase);
			base.OnAfterUpdate += new EventHandler<DBEventArgs>(MyReports_OnAfterUpdateVersion);
			base.OnBeforeUpdate += new EventHandler<DBEventArgs>(DBTaxOne_OnBeforeUpdate);
		}

		/// <summary>
		/// Builds one adapter per working table, each bound to the TaxOne database through
		/// CreateObject. The list is handed as an array to CreateIndexService by CreateIndex, so a
		/// table added here is passed to the index service both after database creation and after
		/// each SQL Server update.
		/// </summary>
		private System.Collections.Generic.List<Obberel.DI.TableAdapter> GetTempTables()
		{
			return new System.Collections.Generic.List<TableAdapter>()
			{
				CreateObject<GaldeZa.DI.Apuracao.StatusPeriodo>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.Inventario>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.Itens>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.ModeloFinanceiro>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.ModeloFinanceiroConta>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MovContabil>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MovFiscal>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MovImpostosRetidos>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.Municipio>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MVF1>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MVF2>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MVF4>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MVF5>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.OMVF>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.Parceiros>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.RelatorioFinanceiro>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.PlanoContas>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MovCartao>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.RetencoesPisCofins>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MovReceitaCaixa>(),
				CreateObject<GaldeZa.DI.Producao.MovProducao>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.MovProducaoBlocoK>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.ImpostoRetido>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.RetencoesDirf>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.RelatorioFinanceiro>(),
				CreateObject<GaldeZa.DI.DCTF.Repositorio.DctfMovimento>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.CashFlow>(),
				CreateObject<GaldeZa.DI.TabelasTemporarias.RelatorioFustFunttel>()
			};
		}

		/// <summary>
		/// Structural migrations that run before the base adapter applies the new table
		/// definitions. Each if is an independent guard on e.OldVersion. A database far behind runs
		/// every matching step in the written order, and one that is current runs none. The steps
		/// are mostly idempotent resizes and drops, guarded by existence checks, so rerunning them
		/// on an already migrated database changes nothing.
		/// </summary>
		private void DBTaxOne_OnBeforeUpdate(object sender, DBEventArgs e)
		{
			// Reassigns the base Assembly to the assembly that declares DBTaxOne before any step
			// runs, the same assembly the constructor set.
			Assembly = typeof(GaldeZa.DI.DBTaxOne).Assembly;

			// Version("0.00") parses as 0.0. The later guards written "> version0_00" skip a
			// database whose recorded old version is 0.0, while those written ">= version0_00"
			// also run for it.
			var version0_00 = new Version("0.00");

			// The steps in this block use SQL Server-only syntax such as sys.objects, [dbo] names
			// and DropTableIfExists, so HANA databases skip all of them. For a database at 3.0,
			// every check here is true and the steps run top to bottom, so the 3.92.5 drop runs
			// before the 3.71.1 drop.
			if (Connection.Instance.IsHana == false)
			{
				// Up to the 3.71.1 check the guards use "<", which excludes a database exactly at
				// the threshold. From the 3.71.5 check on they use "<=", so a database recorded as
				// exactly 3.71.5 still runs that drop.
				if (e.OldVersion < new Version("3.1.4")) BeforeUpdateFrom_3_1_4();
				if (e.OldVersion < new Version("3.1.7")) BeforeUpdateFrom_3_1_7();
				if (e.OldVersion < new Version("3.3.0")) BeforeUpdateFrom_3_3_0();
				if (e.OldVersion < new Version("3.61.5")) BeforeUpdateFrom_3_61_5();
				if (e.OldVersion < new Version("3.64.7")) BeforeUpdateFrom_3_64_7();
				if (e.OldVersion < new Version("3.66.5")) DropTableIfExists(GaldeZa.DI.ApuracaoAjustes.ApuracaoGiaTo.Definition.TableName);
				if (e.OldVersion < new Version("3.67.6")) DropTableIfExists(GaldeZa.DI.PisCofins.Settings.PisCofinsReceitaBlocoI.Definition.TableName);
				if (e.OldVersion < new Version("3.67.8")) DropTableIfExists(GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoSFD.Definition.TableName);
				if (e.OldVersion < new Version("3.92.5")) DropTableIfExists(GaldeZa.DI.GIA.GiaCodigosSubItem.Definition.TableName);
				if (e.OldVersion < new Version("3.71.1")) DropTableIfExists(GaldeZa.DI.PisCofins.Settings.PisCofinsReceitaBlocoI.Definition.TableName);
				if (e.OldVersion <= new Version("3.71.5")) DropTableIfExists(GaldeZa.DI.GIA.GiaRS.TabelasExternasGiaRs.CodigoDetalhementoAnexosGiaRs.Definition.TableName);
				if (e.OldVersion <= new Version("3.74.8")) DropTableIfExists(GaldeZa.DI.PisCofins.Settings.PisCofinsReceitaBlocoI.Definition.TableName);
				// Runs right after the PisCofinsReceitaBlocoI drop for the same threshold. It
				// widens PisCofinsI100 rates to decimal(19, 6) only when that table exists.
				if (e.OldVersion <= new Version("3.74.8")) BeforeUpdateFrom_3_74_8();
				if (e.OldVersion <= new Version("3.76.18")) DropTableIfExists(GaldeZa.DI.PisCofins.Settings.CodigoAtividadeContribuicaoReceitaBruta.Definition.TableName);
				if (e.OldVersion <= new Version("3.76.22")) DropTableIfExists(GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoSFDIPI.Definition.TableName);
				if (e.OldVersion <= new Version("3.76.79")) DropTableIfExists(GaldeZa.DI.PisCofins.Settings.AquisicoesGrupo.Definition.TableName);
				if (e.OldVersion <= new Version("3.80.3")) DropTableIfExists(GaldeZa.DI.Nfse.TypesOperation.Definition.TableName);
				if (e.OldVersion <= new Version("3.85.0")) AlterColumnCnpjPiscofinsF600();
				if (e.OldVersion <= new Version("3.85.11")) DropTableIfExists(GaldeZa.DI.PisCofins.Settings.BensGrupos.Definition.TableName);
				if (e.OldVersion <= new Version("3.90.0")) DropTableIfExists(GaldeZa.DI.Impostos.ImpostoTipo.Definition.TableName);
				if (e.OldVersion <= new Version("3.92.6.900")) AlterColumnIdModeloFiscal();
				if (e.OldVersion <= new Version("3.96.0.0")) AlterSizeFieldAssunto();
				if (e.OldVersion <= new Version("3.97.1.2978")) AlterSizeFieldDescricaoCanae();
			}

			// Steps from here run on both HANA and SQL Server, and each method chooses its own
			// syntax. The "> version0_00" part keeps a database whose recorded old version is 0.0
			// out of these steps.
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("3.98.19.4229"))
				AlterarTamanhoDoIdDaBacenCountry();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("3.98.19.4447"))
				AlterarCrcDaTabelaDeResponsavel();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("3.98.19.3842"))
				RenameTableTabelasECF(Connection.Instance.IsHana);
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("3.98.19.4471"))
				DropTableMovEcfPagamento();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("3.98.19.5209"))
				DropTableCodigoCest();
			// Thresholds switch to year-style versions here. Version compares major numbers first,
			// so 19.5.8.9307 is above every 3.x threshold, and a 3.98 database runs all of these
			// steps as well.
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("19.5.8.9307"))
				AlterRelacaoCstCodNatureza();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("19.9.9.10560"))
				AlterarTabelaDeResponsavel();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("19.9.11.10586"))
				AlterarCampoModifyByNaTabelaReportLayout();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("19.9.27.10822"))
				AlterarCampoPymntGroupNaTabelaProvisioningWt();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("19.10.7.10942"))
				AlterarCampoPayMethCodpNaTabelaProvisioningWt();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("20.3.19.12532"))
				AlterarCampoIeEntidade();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("20.3.19.12532"))
				AlterarCampoPrjCodeEntidade();
			// Leading zeros are dropped when a Version is parsed, so "20.03.18.08422" equals
			// 20.3.18.8422. That sorts below the 20.3.19.12532 thresholds just above it, although
			// it is written after them.
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("20.03.18.08422"))
				AlterarCampoNumeroReciboAnteriorTabelaPisCofinsSetting();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("20.5.12.13218"))
				AlterarCampoCreateByDaTabelaReportLayout();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("20.11.2.14892"))
				AlterarCampoNumeroDocumentoAjusteApuracao();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("21.1.28.16051"))
				AlterarCampoItemCode();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("21.3.23.16822"))
				AlterarCampoCodigoProdutoDCI();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("21.5.5.17472"))
				AlterarTamanhoInformacaoComplementarPisCofinsF100();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("21.6.8.17959"))
				AlterarTamanhoInformacaoComplementarProcess();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("21.7.20.18667"))
				AlterarTamanhoCampoRazaoSocial();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("21.7.20.18667"))
				AlterarTamanhoCampoNomeFantasia();
			// The taken and rendered DES-BH service note tables are widened under the same
			// threshold. The rendered-note step is also called again by the after-update handler
			// for the same versions, which is harmless because its guards and the resize repeat
			// cleanly.
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("25.8.12.48598"))
				AlterarCampoDescModeloTabelaNotaDeServicoTomadoDesBh();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("25.8.12.48598"))
				AlterarCampoDescModeloTabelaNotaDeServicoPrestadoDesBh();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("22.2.18.21896"))
				AlterarCampoObservacaoApiracaoPisCofinsContrib();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("22.4.7.22507"))
				AlterarTamanhoCampoCnpjAntigo();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("22.6.27.23437")) 
				RemoverColunaImpressorBPCat15Setting();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("22.6.27.23437")) 
				RemoverColunaImpressorRespCat15Setting();
			// For a database at or below 22.12.7.25429, NumProcesso is first widened to 255 here.
			// It is widened again to 4000 by the later 24.11.14.41109 block, and because that
			// block runs afterwards, the final size is 4000.
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("22.12.7.25429")) 
				AlterarTamanhoCampoNumProcessoPisCofinsM220();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("23.10.30.29803")) 
				AlterarTamanhoCampoNumProcessoPisCofinsM620();
			// This guard and several below use ">=", so a database recorded as 0.0 also gets the
			// CodAjusteId change. "23.12.20.00000" parses as 23.12.20.0.
			if (e.OldVersion >= version0_00 && e.OldVersion <= new Version("23.12.20.00000")) 
				AjusteMovimentoVinculadoAlterarTipoCodAjusteId();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("23.12.12.31504")) 
				AlterarTamanhoCampoCRCSequencial();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("23.12.27.31941")) 
				AlterarTamanhoCampoSettingEntityEnvFraseSecreta();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("23.12.27.31941")) 
				AlterarTamanhoCampoSettingEntityEnvLogFraseSecreta();
			if (e.OldVersion > version0_00 && e.OldVersion <= new Version("24.05.24.36069")) 
				AlterarTamanhoCampoRazaoSocialTabelaPisCofinsF600();
			if ( e.OldVersion > version0_00 && e.OldVersion <= new Version("24.7.5.37376")) 
				AlterarTamanhoCampoImpostoHistoricoContabilizacaoDocumentoGerado();
			if ( e.OldVersion >= version0_00 && e.OldVersion <= new Version("24.9.1.31941")) 
				AlterarTamanhoCampoCodigoGtin();
			// The email password migration can be reached twice. A database at or below
			// 24.6.28.37213 also matches the 25.02.05.43284 guard further down, and that second
			// pass re-reads the values this pass has just written.
			if ( e.OldVersion > version0_00 && e.OldVersion <= new Version("24.6.28.37213"))
				EncryptografarSenhaEmailEntidade();
			if ( e.OldVersion > version0_00 && e.OldVersion <= new Version("24.5.30.36069")) 
			 AlterarTamanhosCampoFoneEntidade();
			if ( e.OldVersion >= version0_00 && e.OldVersion <= new Version("25.1.1.10000")) 
			AlterarTamanhoCampoMensagemPersonalizada();
			// DocStatus is dropped before Doc rows are remapped from status 27 to 17. Both steps
			// share one guard, so they always run together and in this order.
			if ( e.OldVersion > version0_00 && e.OldVersion <= new Version("24.10.16.40113"))
			{
				DropTableDocStatus();
				AtualizarStatusInutilizadoDaDoc();
			}
			// Widens the PIS/COFINS M220 and M620 process number and adjustment description
			// columns, and the M225 and M625 complementary information columns, to NVARCHAR(4000).
			// Each call checks its own table and column, so a missing one is skipped without
			// affecting the others.
			if ( e.OldVersion >= version0_00 && e.OldVersion <= new Version("24.11.14.41109"))
			{
				AlterarTamanhoCampoNumProcessoPisCofinsM220_4000();
				AlterarTamanhoCampoNumProcessoPisCofinsM620_4000();
				AlterarTamanhoCampoDescricaoAjustePisCofinsM220_4000();
				AlterarTamanhoCampoDescricaoAjustePisCofinsM620_4000();
				AlterarTamanhoCampoInformacaoComplementarPisCofinsM225_4000();
				AlterarTamanhoCampoInformacaoComplementarPisCofinsM625_4000();
			}
			if ( e.OldVersion >= version0_00 && e.OldVersion <= new Version("24.11.14.41109"))
			AtualizarPrecisaoCampoValorConsolidadoK300();
			if ( e.OldVersion >= version0_00 && e.OldVersion <= new Version("25.02.05.43284"))
			EncryptografarSenhaEmailEntidade();
			if (e.OldVersion >= version0_00 && e.OldVersion <= new Version("25.6.30.47356"))
				AumentarTamanhoDoCampoCtissDoServico();


		}
        

        /// <summary>
        /// Copies AjustarDpiNoPdf into ConsiderarAbnt5891 for every SettingEntityEnv row; the
        /// statement has no WHERE clause. The after-update handler calls it for databases at or
        /// below 26.4.20.57441. It returns silently when the table or the target column is missing,
        /// and wraps any database error with errMsg.
        /// </summary>
        private void AtualizarCampoConsiderarAbnt5891DaNfse()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.Nfse.SettingEntityEnv.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.Nfse.SettingEntityEnv.Definition.TableName, SettingEntityEnv.FieldsName.ConsiderarAbnt5891))
                    return;

                string sql = $"UPDATE \"{GaldeZa.DI.Nfse.SettingEntityEnv.Definition.TableName}\" SET \"{SettingEntityEnv.FieldsName.ConsiderarAbnt5891}\" = \"{SettingEntityEnv.FieldsName.AjustarDpiNoPdf}\"";
                Connection.Instance.SqlServerExecute(sql);
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens the CTISS code of CodigoServico to NVARCHAR(20). HANA takes ALTER (col type)
        /// while SQL Server takes ALTER COLUMN col type, which is why the two strings differ.
        /// Nothing runs unless both the table and the column exist.
        /// </summary>
        private void AumentarTamanhoDoCampoCtissDoServico()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.Servicos.CodigoServico.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.Servicos.CodigoServico.Definition.TableName, GaldeZa.DI.Servicos.CodigoServico.FieldsName.CodigoCTISS))
                    return;

                string sql;
                if (Connection.Instance.IsHana)
					sql = $"ALTER TABLE \"{GaldeZa.DI.Servicos.CodigoServico.Definition.TableName}\" ALTER (\"{GaldeZa.DI.Servicos.CodigoServico.FieldsName.CodigoCTISS}\" NVARCHAR(20))";
                else
					sql = $"ALTER TABLE \"{GaldeZa.DI.Servicos.CodigoServico.Definition.TableName}\" ALTER COLUMN \"{GaldeZa.DI.Servicos.CodigoServico.FieldsName.CodigoCTISS}\" NVARCHAR(20)";


				Connection.Instance.SqlServerExecute(sql);
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens PisCofinsM220.NumProcesso to 4000 characters. The table and column names come
        /// from the entity definitions for the existence checks but are written literally in the
        /// SQL, so a renamed table must be changed in both places.
        /// </summary>
        private void AlterarTamanhoCampoNumProcessoPisCofinsM220_4000()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM220.Definition.TableName))
				    return;

				if (!Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM220.Definition.TableName, GaldeZa.DI.PisCofins.Settings.PisCofinsM220.FieldsName.NumProcesso))
					return;

                if (Connection.Instance.IsHana)
					Connection.Instance.SqlServerExecute("ALTER TABLE \"PisCofinsM220\" alter (\"NumProcesso\" NVARCHAR(4000))");
				else
					Connection.Instance.SqlServerExecute("alter table [dbo].[PisCofinsM220] alter column [NumProcesso] nvarchar(4000);");
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }


        /// <summary>
        /// Widens PisCofinsM220.DescricaoAjuste to 4000 characters, following the same check,
        /// branch and wrap pattern as the NumProcesso resize above.
        /// </summary>
        private void AlterarTamanhoCampoDescricaoAjustePisCofinsM220_4000()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM220.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM220.Definition.TableName, GaldeZa.DI.PisCofins.Settings.PisCofinsM220.FieldsName.DescricaoAjuste))
                    return;

                if (Connection.Instance.IsHana)
                    Connection.Instance.SqlServerExecute("ALTER TABLE \"PisCofinsM220\" alter (\"DescricaoAjuste\" NVARCHAR(4000))");
                else
                    Connection.Instance.SqlServerExecute("alter table [dbo].[PisCofinsM220] alter column [DescricaoAjuste] nvarchar(4000);");
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }


        /// <summary>
        /// Same 4000-character widening for PisCofinsM620.NumProcesso. Here the column check wraps
        /// the ALTER in an if instead of returning early, which has the same effect.
        /// </summary>
        private void AlterarTamanhoCampoNumProcessoPisCofinsM620_4000()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM620.Definition.TableName))
                    return;

                if (Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM620.Definition.TableName, GaldeZa.DI.PisCofins.Settings.PisCofinsM620.FieldsName.NumProcesso))
                {
                    string sql;
                    if (Connection.Instance.IsHana)
						sql = "ALTER TABLE \"PisCofinsM620\" ALTER (\"NumProcesso\" NVARCHAR(4000))";
					else
						sql = "ALTER TABLE [dbo].[PisCofinsM620] ALTER COLUMN [NumProcesso] NVARCHAR(4000);";

					Connection.Instance.SqlServerExecute(sql);
                }
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }


        /// <summary>
        /// Widens PisCofinsM620.DescricaoAjuste to NVARCHAR(4000), running only when both the table
        /// and the column are present.
        /// </summary>
        private void AlterarTamanhoCampoDescricaoAjustePisCofinsM620_4000()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM620.Definition.TableName))
                    return;

                if (Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM620.Definition.TableName, GaldeZa.DI.PisCofins.Settings.PisCofinsM620.FieldsName.DescricaoAjuste))
                {
                    string sql;
                    if (Connection.Instance.IsHana)
						sql = "ALTER TABLE \"PisCofinsM620\" ALTER (\"DescricaoAjuste\" NVARCHAR(4000))";
					else
						sql = "ALTER TABLE [dbo].[PisCofinsM620] ALTER COLUMN [DescricaoAjuste] NVARCHAR(4000);";

					Connection.Instance.SqlServerExecute(sql);
                }
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens the complementary information column of PisCofinsM225 to 4000 characters. A
        /// missing table or column ends the method without error.
        /// </summary>
        private void AlterarTamanhoCampoInformacaoComplementarPisCofinsM225_4000() 
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM225.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM225.Definition.TableName, GaldeZa.DI.PisCofins.Settings.PisCofinsM225.FieldsName.InformacaoComplementar))
                    return;

                if (Connection.Instance.IsHana)
					Connection.Instance.SqlServerExecute("ALTER TABLE \"PisCofinsM225\" alter (\"InformacaoComplementar\" NVARCHAR(4000))");
				else
				Connection.Instance.SqlServerExecute("alter table [dbo].[PisCofinsM225] alter column [InformacaoComplementar] nvarchar(4000);");
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens the complementary information column of PisCofinsM625 to 4000 characters, in the
        /// same way as the M225 method.
        /// </summary>
        private void AlterarTamanhoCampoInformacaoComplementarPisCofinsM625_4000()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM625.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM625.Definition.TableName, GaldeZa.DI.PisCofins.Settings.PisCofinsM625.FieldsName.InformacaoComplementar))
                    return;

                if (Connection.Instance.IsHana)
                    Connection.Instance.SqlServerExecute("ALTER TABLE \"PisCofinsM625\" alter (\"InformacaoComplementar\" NVARCHAR(4000))");
                else
                    Connection.Instance.SqlServerExecute("alter table [dbo].[PisCofinsM625] alter column [InformacaoComplementar] nvarchar(4000);");
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Drops the Nfse DocStatus table when it exists. There is no try/catch here, so a failing
        /// drop reaches the caller as the raw exception rather than an errMsg wrapper.
        /// </summary>
        private void DropTableDocStatus()
        {
            if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.Nfse.DocStatus.Definition.TableName))
                return;

            Connection.Instance.DropTable(DataBaseName, GaldeZa.DI.Nfse.DocStatus.Definition.TableName);
        }

        /// <summary>
        /// Moves every Doc row with status 27 to status 17. Only the table's existence is checked.
        /// HANA receives quoted literals while SQL Server receives bare numbers, so each dialect
        /// gets its own statement.
        /// </summary>
        private void AtualizarStatusInutilizadoDaDoc()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.Nfse.Doc.Definition.TableName))
                    return;

                string sql;
                if (Connection.Instance.IsHana)
                    sql = $"UPDATE \"Doc\" SET \"{GaldeZa.DI.Nfse.Doc.FieldsName.StatusId}\" = '17' WHERE \"{GaldeZa.DI.Nfse.Doc.FieldsName.StatusId}\" = '27'";
                else
                    sql = $"UPDATE [dbo].[Doc] SET [{GaldeZa.DI.Nfse.Doc.FieldsName.StatusId}] = 17 WHERE {GaldeZa.DI.Nfse.Doc.FieldsName.StatusId} = 27;";

                Connection.Instance.SqlServerExecute(sql);
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Changes ValorConsolidado of the K300 conglomerate balance table to DECIMAL(21, 6). That
        /// keeps 6 decimal places and 15 digits before the point, so values up to
        /// 999999999999999.999999 fit.
        /// </summary>
        private void AtualizarPrecisaoCampoValorConsolidadoK300()
        {
           try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300.Definition.TableName, GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300.FieldsName.ValorConsolidado))
                    return;

                string sql;
                if (Connection.Instance.IsHana)
                    sql = $"ALTER TABLE \"{GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300.Definition.TableName}\" ALTER (\"{GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300.FieldsName.ValorConsolidado}\" DECIMAL(21, 6));";
                else
                    sql = $"ALTER TABLE \"{GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300.Definition.TableName}\" ALTER COLUMN \"{GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300.FieldsName.ValorConsolidado}\" DECIMAL(21, 6);";

                Connection.Instance.SqlServerExecute(sql);
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens the phone column in Entidade and then in EntidadeLog. The two helpers carry no
        /// handlers of their own, so a failure in either is wrapped once here. If the Entidade
        /// change fails, the log table is left untouched.
        /// </summary>
        private void AlterarTamanhosCampoFoneEntidade()
        {
            try
            {
                AlterarFoneEntidae();

                AlterarFoneEntidadeLog();
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens the custom message column of NotaModelo22Config to NVARCHAR(4000). Unlike its
        /// neighbours, it checks only that the table exists, so a database without that column
        /// makes the ALTER fail and the error is wrapped.
        /// </summary>
        private void AlterarTamanhoCampoMensagemPersonalizada()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.NotaModelo22.NotaModelo22Config.Definition.tableName))
                    return;

                string sql;

                if (Connection.Instance.IsHana)
                    sql = $"ALTER TABLE \"NotaModelo22Config\" ALTER (\"{GaldeZa.DI.NotaModelo22.NotaModelo22Config.FieldsName.Mensagem}\" NVARCHAR(4000))";
                else
                    sql = $"ALTER TABLE [NotaModelo22Config] ALTER COLUMN [{GaldeZa.DI.NotaModelo22.NotaModelo22Config.FieldsName.Mensagem}] NVARCHAR(4000);";

                Connection.Instance.SqlServerExecute(sql);
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Applies the NVARCHAR(50) phone size to the log table. The log table name is written
        /// here, while the column name comes from Entidade.FieldsName.Fone, so the log table is
        /// expected to share the Entidade column name.
        /// </summary>
        private void AlterarFoneEntidadeLog()
        {
            const string l_NomeTabelaEntidadeLog = "EntidadeLog";

            if (!Connection.Instance.ExistsTable(DataBaseName, l_NomeTabelaEntidadeLog)) return;

            if (Connection.Instance.ExistsColumn(DataBaseName, l_NomeTabelaEntidadeLog, Entidade.FieldsName.Fone))
            {
                string sql;

                if (Connection.Instance.IsHana)
                    sql = $"ALTER TABLE \"EntidadeLog\" ALTER (\"{Entidade.FieldsName.Fone}\" NVARCHAR(50))";
                else
                    sql = $"ALTER TABLE [dbo].[EntidadeLog] ALTER COLUMN [{Entidade.FieldsName.Fone}] NVARCHAR(50);";

                Connection.Instance.SqlServerExecute(sql);
            }
        }

        /// <summary>
        /// Applies the NVARCHAR(50) phone size to Entidade itself, but only when both the table and
        /// the Fone column exist.
        /// </summary>
        private void AlterarFoneEntidae()
        {
            const string l_NomeTabelaEntidade = "Entidade";

            if (!Connection.Instance.ExistsTable(DataBaseName, l_NomeTabelaEntidade)) return;

            if (Connection.Instance.ExistsColumn(DataBaseName, l_NomeTabelaEntidade, Entidade.FieldsName.Fone))
            {
                string sql;

                if (Connection.Instance.IsHana)
                    sql = $"ALTER TABLE \"{l_NomeTabelaEntidade}\" ALTER (\"{Entidade.FieldsName.Fone}\" NVARCHAR(50))";
                else
                    sql = $"ALTER TABLE [dbo].[Entidade] ALTER COLUMN [{Entidade.FieldsName.Fone}] NVARCHAR(50);";

                Connection.Instance.SqlServerExecute(sql);
            }
        }

        /// <summary>
        /// Widens the tax column of HistoricoContabilizacaoDocumentoGerado to NVARCHAR(400). Both
        /// dialect strings take the table and column names from the entity definition.
        /// </summary>
        private void AlterarTamanhoCampoImpostoHistoricoContabilizacaoDocumentoGerado()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.HistoricoContabilizacaoDocumentoGerado.Definition.TableName))
                    return;

                if (Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.HistoricoContabilizacaoDocumentoGerado.Definition.TableName, GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.HistoricoContabilizacaoDocumentoGerado.FieldsName.Imposto))
                {
                    string sql;
                    if (Connection.Instance.IsHana)
                        sql = $"ALTER TABLE \"{GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.HistoricoContabilizacaoDocumentoGerado.Definition.TableName }\" ALTER (\"{GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.HistoricoContabilizacaoDocumentoGerado.FieldsName.Imposto}\" NVARCHAR(400))";
                    else
                        sql = $"ALTER TABLE [dbo].[{GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.HistoricoContabilizacaoDocumentoGerado.Definition.TableName}] ALTER COLUMN [{GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.HistoricoContabilizacaoDocumentoGerado.FieldsName.Imposto}] NVARCHAR(400);";

                    Connection.Instance.SqlServerExecute(sql);
                }
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens the GTIN code of ArquivoFciItem to NVARCHAR(254). The chosen statement is passed
        /// through ConverterQuerySqlParaHana before it runs. The existence checks are combined with
        /// ||, so a missing table returns before the column is checked.
        /// </summary>
        private void AlterarTamanhoCampoCodigoGtin()
        {
            string tableName = GaldeZa.DI.FCI.ArquivoFciItem.Definition.TableName;
            string columnName = GaldeZa.DI.FCI.ArquivoFciItem.FieldsName.CodigoGtin;

            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, tableName) || !Connection.Instance.ExistsColumn(DataBaseName, tableName, columnName)) return;

                var sql = Connection.Instance.IsHana ? $"ALTER TABLE \"{tableName}\" ALTER (\"{columnName}\" NVARCHAR(254))" : $"ALTER TABLE \"{tableName}\" ALTER COLUMN \"{columnName}\" NVARCHAR(254)";

                Connection.Instance.SqlServerExecute(sql.ConverterQuerySqlParaHana());
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Rewrites each non-empty email password in Entidade through
        /// PasswordEncryptator.MigrarCriptografiaCasoNecessario. It reads every row whose
        /// SenhaEmail is not '', migrates the value in memory, and writes it back with one UPDATE
        /// per entity ID. It returns early when the table or column is missing or when no row
        /// matches. Any failure, including one on a single row, aborts the loop with an errMsg
        /// wrapper, and rows updated before the failure keep their new value.
        /// </summary>
        private void EncryptografarSenhaEmailEntidade()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "Entidade"))
                    return;

                // The adapter is created only to obtain the Entidade table name for the column
                // check; no rows are loaded through it.
                var entidade = CreateObject<GaldeZa.DI.Entidades.Entidade>();
                if (!Connection.Instance.ExistsColumn(DataBaseName, entidade.TableName, GaldeZa.DI.Entidades.Entidade.FieldsName.SenhaEmail))
                    return;

                var sql = !Connection.Instance.IsHana
                ? $"Select SenhaEmail, ID, * from Entidade where SenhaEmail != '' "
                : $"Select \"SenhaEmail\", \"ID\", * from \"Entidade\" where \"SenhaEmail\" != ''";

                var result = Connection.Instance.SqlServerQuery(sql);

                if (result.Rows.Count <= 0) return;

                var passwordEncryptator = new Helpers.PasswordEncryptator();
                
                foreach (DataRow item in result.Rows)
                {
                    // DataRowExtensions.Field<int> throws if the ID cell is DBNull or not an int,
                    // which would end the migration through the catch below.
                    int id = item.Field<int>(GaldeZa.DI.Entidades.Entidade.FieldsName.ID);
                    string senha = item.Field<string>(GaldeZa.DI.Entidades.Entidade.FieldsName.SenhaEmail);

                    var senhaMigrada = passwordEncryptator.MigrarCriptografiaCasoNecessario(senha);
                    // Single quotes are doubled so the value stays inside the SQL string literal;
                    // for example "a'b" becomes 'a''b'. If the migration returns null, the
                    // interpolation turns it into an empty string, so the column is set to ''.
                    var senhaSql = senhaMigrada?.Replace("'", "''");

                    var sqlUpdate = !Connection.Instance.IsHana
                    ? $"Update Entidade set SenhaEmail = '{senhaSql}' where ID = {id}"
                    : $"Update \"Entidade\" set \"SenhaEmail\" = '{senhaSql}' where \"ID\" = {id}";

                    // Each update goes through SqlServerQuery with the same dialect switch as the
                    // SELECT. The returned result is not read.
                    var r = Connection.Instance.SqlServerQuery(sqlUpdate);
                }
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens the RazaoSocial column of PisCofinsF600 to NVARCHAR(200) when the table and
        /// column exist.
        /// </summary>
        private void AlterarTamanhoCampoRazaoSocialTabelaPisCofinsF600()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsF600.Definition.TableName))
                    return;

                if (Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsF600.Definition.TableName, GaldeZa.DI.PisCofins.Settings.PisCofinsF600.FieldsName.RazaoSocial))
                {
                    string sql;
                    if (Connection.Instance.IsHana)
                        sql = $"ALTER TABLE \"{GaldeZa.DI.PisCofins.Settings.PisCofinsF600.Definition.TableName}\" ALTER (\"{GaldeZa.DI.PisCofins.Settings.PisCofinsF600.FieldsName.RazaoSocial}\" NVARCHAR(200))";
                    else
                        sql = $"ALTER TABLE [dbo].[{GaldeZa.DI.PisCofins.Settings.PisCofinsF600.Definition.TableName}] ALTER COLUMN [{GaldeZa.DI.PisCofins.Settings.PisCofinsF600.FieldsName.RazaoSocial}] NVARCHAR(200);";

                    Connection.Instance.SqlServerExecute(sql);
                }
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Changes MovimentoAjusteVinculado.CodAjusteId to NVARCHAR(15). Unlike most steps, every
        /// exception here is swallowed, so a failed ALTER leaves the column as it was and the
        /// update goes on. The SQL Server statement uses the names without brackets.
        /// </summary>
        private void AjusteMovimentoVinculadoAlterarTipoCodAjusteId()
        {
            string tableName = GaldeZa.DI.Impostos.MovimentoAjusteVinculado.Definition.TableName;
            string columnName = GaldeZa.DI.Impostos.MovimentoAjusteVinculado.FieldsName.CodAjusteId;
            string sql;

            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, tableName))
                    return;

                if (Connection.Instance.ExistsColumn(DataBaseName, tableName, columnName))
                {
                    if (Connection.Instance.IsHana)
                        sql = $"ALTER TABLE \"{tableName}\" ALTER (\"{columnName}\" NVARCHAR(15))";
                    else
                        sql = $"ALTER TABLE {tableName} ALTER COLUMN {columnName} NVARCHAR(15);";

                    Connection.Instance.SqlServerExecute(sql);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Widens the PartnerPassphrase column of SettingEntityEnv to NVARCHAR(1000). The ALTER
        /// runs only inside the column check, and any error is wrapped with errMsg.
        /// </summary>
        private void AlterarTamanhoCampoSettingEntityEnvFraseSecreta()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.Nfse.SettingEntityEnv.Definition.TableName))
                    return;

                if (Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.Nfse.SettingEntityEnv.Definition.TableName, GaldeZa.DI.Nfse.SettingEntityEnv.FieldsName.PartnerPassword))
                {
                    string sql;
                    if (Connection.Instance.IsHana)
                        sql = $"ALTER TABLE \"SettingEntityEnv\" ALTER (\"PartnerPassphrase\" NVARCHAR(1000))";
                    else
                        sql = $"ALTER TABLE [dbo].[SettingEntityEnv] ALTER COLUMN [PartnerPassphrase] NVARCHAR(1000);";

                    Connection.Instance.SqlServerExecute(sql);
                }
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// The log table name is built by appending "Log" to the SettingEntityEnv table name, and
        /// the same suffix is used for both existence checks. The SQL itself names
        /// SettingEntityEnvLog directly.
        /// </summary>
        private void AlterarTamanhoCampoSettingEntityEnvLogFraseSecreta()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.Nfse.SettingEntityEnv.Definition.TableName + "Log"))
                    return;

                if (Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.Nfse.SettingEntityEnv.Definition.TableName + "Log", GaldeZa.DI.Nfse.SettingEntityEnv.FieldsName.PartnerPassword))
                {
                    string sql;
                    if (Connection.Instance.IsHana)
                        sql = "ALTER TABLE \"SettingEntityEnvLog\" ALTER (\"PartnerPassphrase\" NVARCHAR(1000))";
                    else
                        sql = "ALTER TABLE [dbo].[SettingEntityEnvLog] ALTER COLUMN [PartnerPassphrase] NVARCHAR(1000);";

                    Connection.Instance.SqlServerExecute(sql);
                }
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Sets PisCofinsM620.NumProcesso to NVARCHAR(255), swallowing any error. On old databases
        /// the later 4000-character step runs after this one in the same update and overrides the
        /// size.
        /// </summary>
        private void AlterarTamanhoCampoNumProcessoPisCofinsM620()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM620.Definition.TableName))
                    return;

                if (Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM620.Definition.TableName, GaldeZa.DI.PisCofins.Settings.PisCofinsM620.FieldsName.NumProcesso))
                {
                    string sql;
                    if (Connection.Instance.IsHana)
                        sql = "ALTER TABLE \"PisCofinsM620\" ALTER (\"NumProcesso\" NVARCHAR(255))";
                    else
                        sql = "ALTER TABLE [dbo].[PisCofinsM620] ALTER COLUMN [NumProcesso] NVARCHAR(255);";

                    Connection.Instance.SqlServerExecute(sql);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets PisCofinsM220.NumProcesso to NVARCHAR(255), swallowing any error. Like the M620
        /// version, it is superseded by the 4000-character resize when both thresholds match.
        /// </summary>
        private void AlterarTamanhoCampoNumProcessoPisCofinsM220()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM220.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, GaldeZa.DI.PisCofins.Settings.PisCofinsM220.Definition.TableName, GaldeZa.DI.PisCofins.Settings.PisCofinsM220.FieldsName.NumProcesso))
                    return;

                if (Connection.Instance.IsHana)
                    Connection.Instance.SqlServerExecute("ALTER TABLE \"PisCofinsM220\" alter (\"NumProcesso\" NVARCHAR(255))");
                else
                    Connection.Instance.SqlServerExecute("alter table [dbo].[PisCofinsM220] alter column [NumProcesso] nvarchar(255);");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Widens Entidade.RazaoSocial to NVARCHAR(100) NULL. HANA checks only the table through
        /// Connection. SQL Server sends one batch that counts matching rows in
        /// INFORMATION_SCHEMA.COLUMNS and runs the ALTER through exec only when the count is above
        /// zero. This two-branch pattern repeats in many methods below.
        /// </summary>
        private void AlterarTamanhoCampoRazaoSocial()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "Entidade"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"Entidade\" ALTER (\"RazaoSocial\" NVARCHAR(100) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Entidade' AND COLUMN_NAME = 'RazaoSocial')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'ALTER TABLE [dbo].[Entidade] ALTER COLUMN [RazaoSocial] NVARCHAR(100) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens Entidade.NomeFantasia to NVARCHAR(100) NULL, using the same HANA table check and
        /// SQL Server column-count guard as RazaoSocial.
        /// </summary>
        private void AlterarTamanhoCampoNomeFantasia()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "Entidade"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"Entidade\" ALTER (\"NomeFantasia\" NVARCHAR(100) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Entidade' AND COLUMN_NAME = 'NomeFantasia')

		            if @ExistsColumn>0
		            begin
                        Set @Sql = 'ALTER TABLE [dbo].[Entidade] ALTER COLUMN [NomeFantasia] NVARCHAR(100) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// The Process table lives in TaxOne's own database when the connection is hosted, and
        /// otherwise in DBInvOne. On a non-hosted SQL Server the statement therefore targets
        /// [DBInvOne]..[Process]. The SQL Server branch has no existence check, and the HANA branch
        /// checks the table in the chosen database.
        /// </summary>
        private void AlterarTamanhoInformacaoComplementarProcess()
        {
            var dataBaseName = Connection.Instance.ConnectionParameter.IsHostedEnvironment ? DataBaseName : "DBInvOne";
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(dataBaseName, "Process"))
                    return;

                var sqlClearColumn = $@"ALTER TABLE ""{dataBaseName}"".""Process"" ALTER (""InfComplementar"" NVARCHAR(4000) NULL)";
                Connection.Instance.SqlServerExecute(sqlClearColumn);
            }
            else
            {
                var sqlClearColumn = $@"Declare @Sql nvarchar(max);

			            Set @Sql = 'alter table [{dataBaseName}]..[Process] alter column [InfComplementar] NVARCHAR(4000) NULL' exec(@Sql);";

                Connection.Instance.SqlServerExecute(sqlClearColumn);
            }
        }

        /// <summary>
        /// Widens AlteracaoParticipante.CnpjAntigo to NVARCHAR(30) NULL. HANA checks the table and
        /// SQL Server counts the column, and errors from either branch are wrapped with errMsg.
        /// </summary>
        private void AlterarTamanhoCampoCnpjAntigo()
        {
            try
            {
                if (Connection.Instance.IsHana)
                {
                    if (!Connection.Instance.ExistsTable(DataBaseName, "AlteracaoParticipante"))
                        return;

                    Connection.Instance.SqlServerExecute("ALTER TABLE \"AlteracaoParticipante\" alter (\"CnpjAntigo\" NVARCHAR(30) NULL)");
                }
                else
                {
                    Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AlteracaoParticipante' AND COLUMN_NAME = 'CnpjAntigo')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'alter table [dbo].[AlteracaoParticipante] alter column [CnpjAntigo] NVARCHAR(30) NULL'
			            exec(@Sql);
		            end");
                }
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens PisCofinsF100.InformacaoComplementar to NVARCHAR(2000) NULL. There is no
        /// try/catch, so a database error propagates to the update unchanged.
        /// </summary>
        private void AlterarTamanhoInformacaoComplementarPisCofinsF100()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "PisCofinsF100"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"PisCofinsF100\" alter (\"InformacaoComplementar\" NVARCHAR(2000) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PisCofinsF100' AND COLUMN_NAME = 'InformacaoComplementar')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'alter table [dbo].[PisCofinsF100] alter column [InformacaoComplementar] NVARCHAR(2000) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens DCIInvoiceItem.CodigoProduto to NVARCHAR(50) NULL, using the HANA table check or
        /// the SQL Server column-count guard.
        /// </summary>
        private void AlterarCampoCodigoProdutoDCI()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "DCIInvoiceItem"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"DCIInvoiceItem\" alter (\"CodigoProduto\" NVARCHAR(50) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'DCIInvoiceItem' AND COLUMN_NAME = 'CodigoProduto')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'ALTER TABLE [dbo].[DCIInvoiceItem] ALTER COLUMN [CodigoProduto] NVARCHAR(50) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens DeclaracaoExportacaoItens.ItemCode to NVARCHAR(50) NULL, using the same guard
        /// pair as the other column resizes.
        /// </summary>
        private void AlterarCampoItemCode()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "DeclaracaoExportacaoItens"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"DeclaracaoExportacaoItens\" alter (\"ItemCode\" NVARCHAR(50) NULL)");

            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'DeclaracaoExportacaoItens' AND COLUMN_NAME = 'ItemCode')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'ALTER TABLE [dbo].[DeclaracaoExportacaoItens] ALTER COLUMN [ItemCode] NVARCHAR(50) NULL'
			            exec(@Sql);
		            end");

            }
        }

        /// <summary>
        /// Widens AjusteApuracaoMovimento.NumeroDocumento to NVARCHAR(100) NULL. An error is not
        /// caught here.
        /// </summary>
        private void AlterarCampoNumeroDocumentoAjusteApuracao()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "AjusteApuracaoMovimento"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"AjusteApuracaoMovimento\" alter (\"NumeroDocumento\" NVARCHAR(100) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'AjusteApuracaoMovimento' AND COLUMN_NAME = 'NumeroDocumento')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'alter table [dbo].[AjusteApuracaoMovimento] alter column [NumeroDocumento] NVARCHAR(100) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens ReportLayout.CreateBy to NVARCHAR(100) NULL. It is paired with the ModifyBy
        /// resize, which runs under an earlier threshold.
        /// </summary>
        private void AlterarCampoCreateByDaTabelaReportLayout()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "ReportLayout"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"ReportLayout\" alter (\"CreateBy\" NVARCHAR(100) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ReportLayout' AND COLUMN_NAME = 'CreateBy')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'alter table [dbo].[ReportLayout] alter column [CreateBy] NVARCHAR(100) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens Entidade.IE to NVARCHAR(20) NULL. It runs under the same 20.3.19.12532 threshold
        /// as the PrjCode resize.
        /// </summary>
        private void AlterarCampoIeEntidade()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "Entidade"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"Entidade\" alter (\"IE\" NVARCHAR(20) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Entidade' AND COLUMN_NAME = 'IE')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'alter table [dbo].[Entidade] alter column [IE] NVARCHAR(20) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens PisCofinsSetting.NumeroReciboAnterior to NVARCHAR(100) NULL.
        /// </summary>
        private void AlterarCampoNumeroReciboAnteriorTabelaPisCofinsSetting()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "PisCofinsSetting"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"PisCofinsSetting\" alter (\"NumeroReciboAnterior\" NVARCHAR(100) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PisCofinsSetting' AND COLUMN_NAME = 'NumeroReciboAnterior')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'alter table [dbo].[PisCofinsSetting] alter column [NumeroReciboAnterior] NVARCHAR(100) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens Entidade.PrjCode to NVARCHAR(40) NULL. On SQL Server the ALTER runs only when
        /// INFORMATION_SCHEMA lists the column.
        /// </summary>
        private void AlterarCampoPrjCodeEntidade()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, "Entidade"))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"Entidade\" alter (\"PrjCode\" NVARCHAR(40) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Entidade' AND COLUMN_NAME = 'PrjCode')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'alter table [dbo].[Entidade] alter column [PrjCode] NVARCHAR(40) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens ProvisioningWt.PayMethCod to NVARCHAR(100) NULL. The SQL Server branch alters the
        /// column only when INFORMATION_SCHEMA lists it under that table name.
        /// </summary>
        private void AlterarCampoPayMethCodpNaTabelaProvisioningWt()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, ReportLayouts.ReportLayout.Definition.TableName))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"ProvisioningWt\" alter (\"PayMethCod\" NVARCHAR(100) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProvisioningWt' AND COLUMN_NAME = 'PayMethCod')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'alter table [dbo].[ProvisioningWt] alter column [PayMethCod] NVARCHAR(100) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens ProvisioningWt.PymntGroup to NVARCHAR(100) NULL, with the same SQL Server
        /// column-count guard as the PayMethCod change.
        /// </summary>
        private void AlterarCampoPymntGroupNaTabelaProvisioningWt()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, ReportLayouts.ReportLayout.Definition.TableName))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"ProvisioningWt\" alter (\"PymntGroup\" NVARCHAR(100) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		            @Sql nvarchar(max);

		            Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProvisioningWt' AND COLUMN_NAME = 'PymntGroup')

		            if @ExistsColumn>0
		            begin
			            Set @Sql = 'alter table [dbo].[ProvisioningWt] alter column [PymntGroup] NVARCHAR(100) NULL'
			            exec(@Sql);
		            end");
            }
        }

        /// <summary>
        /// Widens ReportLayout.ModifyBy to NVARCHAR(100) NULL. The HANA branch checks the
        /// ReportLayout table through its entity definition.
        /// </summary>
        private void AlterarCampoModifyByNaTabelaReportLayout()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, ReportLayouts.ReportLayout.Definition.TableName))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"ReportLayout\" alter (\"ModifyBy\" NVARCHAR(100) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
		    @Sql nvarchar(max);

		    Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ReportLayout' AND COLUMN_NAME = 'ModifyBy')

		    if @ExistsColumn>0
		    begin
			    Set @Sql = 'alter table [dbo].[ReportLayout] alter column [ModifyBy] NVARCHAR(100) NULL'
			    exec(@Sql);
		    end");
            }

        }

        /// <summary>
        /// Widens Responsavel.SequencialCRC to NVARCHAR(15) NULL. On SQL Server the change is
        /// skipped when the column is absent.
        /// </summary>
        private void AlterarTabelaDeResponsavel()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, SpedPisCofins.NaturezaDaReceita.RelcaoCstCodNatureza.Definition.TableName))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"Responsavel\" alter (\"SequencialCRC\" NVARCHAR(15) NULL)");
            }
            else
            {
                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
                  @Sql nvarchar(max);

                Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Responsavel' AND COLUMN_NAME = 'SequencialCRC')

                if @ExistsColumn>0
                begin
                    Set @Sql = 'alter table [dbo].[Responsavel] alter column [SequencialCRC] NVARCHAR(15) NULL'
                    exec(@Sql);
                end");
            }
        }

        /// <summary>
        /// Widens Responsavel.CRCSequencial to NVARCHAR(50) NULL. Every exception is swallowed, so
        /// an unchanged column does not stop the update.
        /// </summary>
        private void AlterarTamanhoCampoCRCSequencial()
        {
            try
            {
                if (Connection.Instance.IsHana)
                {
                    if (!Connection.Instance.ExistsTable(DataBaseName, SpedPisCofins.NaturezaDaReceita.RelcaoCstCodNatureza.Definition.TableName))
                        return;

                    Connection.Instance.SqlServerExecute("ALTER TABLE \"Responsavel\" alter (\"CRCSequencial\" NVARCHAR(50) NULL)");
                }
                else
                {

                    Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
                  @Sql nvarchar(max);

                Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Responsavel' AND COLUMN_NAME = 'CRCSequencial')

                if @ExistsColumn>0
                begin
                    Set @Sql = 'alter table [dbo].[Responsavel] alter column [CRCSequencial] NVARCHAR(50) NULL'
                    exec(@Sql);
                end");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Widens RelcaoCstCodNatureza.DescNatureza to 5000 characters. HANA gets NVARCHAR NOT
        /// NULL, and SQL Server gets varchar with no nullability clause.
        /// </summary>
        private void AlterRelacaoCstCodNatureza()
        {
            if (Connection.Instance.IsHana)
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, SpedPisCofins.NaturezaDaReceita.RelcaoCstCodNatureza.Definition.TableName))
                    return;

                Connection.Instance.SqlServerExecute("ALTER TABLE \"RelcaoCstCodNatureza\" alter (\"DescNatureza\" NVARCHAR(5000) not null)");
            }
            else
            {

                Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
                  @Sql nvarchar(max);

                Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'RelcaoCstCodNatureza' AND COLUMN_NAME = 'DescNatureza')

                if @ExistsColumn>0
                begin
                    Set @Sql = 'alter table [dbo].[RelcaoCstCodNatureza] alter column [DescNatureza] varchar(5000)'
                    exec(@Sql);
                end");
            }
        }

        /// <summary>
        /// Widens DescModeloDaNota of the taken-service DES-BH table to NVARCHAR(200). Nothing runs
        /// unless both the table and the column exist.
        /// </summary>
        private void AlterarCampoDescModeloTabelaNotaDeServicoTomadoDesBh()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, NotaDeServicoTomadoDesBh.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, NotaDeServicoTomadoDesBh.Definition.TableName, NotaDeServicoTomadoDesBh.FieldsName.DescModeloDaNota))
                    return;

                if (Connection.Instance.IsHana)
                    Connection.Instance.SqlServerExecute("ALTER TABLE \"NotaDeServicoTomadoDesBh\" alter (\"DescModeloDaNota\" NVARCHAR(200))");
                else
                    Connection.Instance.SqlServerExecute(@"
                    alter table [dbo].[NotaDeServicoTomadoDesBh] alter column [DescModeloDaNota] nvarchar(200);
                ");
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// The rendered-service counterpart. It is reached from both the before-update and the
        /// after-update handler for databases at or below 25.8.12.48598, and the second run repeats
        /// the same resize.
        /// </summary>
        private void AlterarCampoDescModeloTabelaNotaDeServicoPrestadoDesBh()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, NotaDeServicoPrestadoDesBh.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, NotaDeServicoPrestadoDesBh.Definition.TableName, NotaDeServicoPrestadoDesBh.FieldsName.DescModeloDaNota))
                    return;

                if (Connection.Instance.IsHana)
                    Connection.Instance.SqlServerExecute("ALTER TABLE \"NotaDeServicoPrestadoDesBh\" alter (\"DescModeloDaNota\" NVARCHAR(200))");
                else
                    Connection.Instance.SqlServerExecute(@"
                    alter table [dbo].[NotaDeServicoPrestadoDesBh] alter column [DescModeloDaNota] nvarchar(200);
                ");
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Widens ApuracaoPisCofinsContrib.Observacoes to NVARCHAR(4000) when the table and column
        /// exist.
        /// </summary>
        private void AlterarCampoObservacaoApiracaoPisCofinsContrib()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, ApuracaoPisCofinsContrib.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, ApuracaoPisCofinsContrib.Definition.TableName, ApuracaoPisCofinsContrib.FieldsName.Observacoes))
                    return;

                if (Connection.Instance.IsHana)
                    Connection.Instance.SqlServerExecute("ALTER TABLE \"ApuracaoPisCofinsContrib\" alter (\"Observacoes\" NVARCHAR(4000))");
                else
                    Connection.Instance.SqlServerExecute(@"
                    alter table [dbo].[ApuracaoPisCofinsContrib] alter column [Observacoes] nvarchar(4000);
                ");
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Drops the ImpressorBP column from Cat15Setting. The column name is written literally,
        /// not taken from FieldsName, so the existence check still works once the entity no longer
        /// declares it.
        /// </summary>
        private void RemoverColunaImpressorBPCat15Setting()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, Cat15Setting.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, Cat15Setting.Definition.TableName, "ImpressorBP"))
                    return;

                if (Connection.Instance.IsHana)
                    Connection.Instance.SqlServerExecute("ALTER TABLE \"Cat15Setting\" DROP (\"ImpressorBP\")");
                else
                    Connection.Instance.SqlServerExecute(@"ALTER TABLE [dBO].[Cat15Setting] DROP COLUMN [ImpressorBP]");
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Drops the ImpressorResp column from Cat15Setting, using the same literal-name check as
        /// ImpressorBP.
        /// </summary>
        private void RemoverColunaImpressorRespCat15Setting()
        {
            try
            {
                if (!Connection.Instance.ExistsTable(DataBaseName, Cat15Setting.Definition.TableName))
                    return;

                if (!Connection.Instance.ExistsColumn(DataBaseName, Cat15Setting.Definition.TableName, "ImpressorResp"))
                    return;

                if (Connection.Instance.IsHana)
                    Connection.Instance.SqlServerExecute("ALTER TABLE \"Cat15Setting\" DROP (\"ImpressorResp\")");
                else
                    Connection.Instance.SqlServerExecute(@"ALTER TABLE [dBO].[Cat15Setting] DROP COLUMN [ImpressorResp]");
            }
            catch (Exception val)
            {
                throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
            }
        }

        /// <summary>
        /// Drops the CEST code table when it exists. Any error propagates unwrapped.
        /// </summary>
        private void DropTableCodigoCest()
        {
            if (!Connection.Instance.ExistsTable(DataBaseName, Cest.CodigoCest.Definition.TableName))
                return;

            Connection.Instance.DropTable(DataBaseName, Cest.CodigoCest.Definition.TableName);
        }

        /// <summary>
        /// Drops MovEcfPagamento by literal name. The existence check makes a second run a no-op.
        /// </summary>
        private void DropTableMovEcfPagamento()
        {
            if (!Connection.Instance.ExistsTable(DataBaseName, "MovEcfPagamento")) return;

            Connection.Instance.DropTable(DataBaseName, "MovEcfPagamento");
        }

        /// <summary>
        /// Sets SerieDocumento of the rendered-service table to 20 characters. HANA gets
        /// NVARCHAR(20) NOT NULL without a table check, while SQL Server gets varchar(20) guarded
        /// by the column count.
        /// </summary>
        private void AlterarSerailDaNotaDeServicoPrestado()
        {
            string sql = string.Empty;
            if (Connection.Instance.IsHana)
            {
                sql = "ALTER TABLE \"NotaDeServicoPrestadoDesBh\" alter (\"SerieDocumento\" NVARCHAR(20) not null)";
            }
            else
            {
                sql = @"Declare @ExistsColumn int,
                  @Sql nvarchar(max);

                Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'NotaDeServicoPrestadoDesBh' AND COLUMN_NAME = 'SerieDocumento')

                if @ExistsColumn>0
                begin
                    Set @Sql = 'alter table [dbo].[NotaDeServicoPrestadoDesBh] alter column [SerieDocumento] varchar(20)'
                    exec(@Sql);
                end";
            }
            Connection.Instance.SqlServerExecute(sql);
        }

        /// <summary>
        /// Sets Responsavel.CRC to 17 characters, NVARCHAR on HANA and varchar on SQL Server. Only
        /// the SQL Server branch checks that the column exists.
        /// </summary>
        private void AlterarCrcDaTabelaDeResponsavel()
        {
            string sql = string.Empty;
            if (Connection.Instance.IsHana)
            {
                sql = "ALTER TABLE \"Responsavel\" alter (\"CRC\" NVARCHAR(17))";
            }
            else
            {
                sql = @"Declare @ExistsColumn int,
                  @Sql nvarchar(max);

                Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Responsavel' AND COLUMN_NAME = 'CRC')

                if @ExistsColumn>0
                begin
                    Set @Sql = 'alter table [dbo].[Responsavel] alter column [CRC] varchar(17)'
                    exec(@Sql);
                end";
            }
            Connection.Instance.SqlServerExecute(sql);
        }

        /// <summary>
        /// The taken-service counterpart of the SerieDocumento change, with the same dialect
        /// differences.
        /// </summary>
        private void AlterarSerailDaNotaDeServicoTomado()
        {
            string sql = string.Empty;
            if (Connection.Instance.IsHana)
            {
                sql = "ALTER TABLE \"NotaDeServicoTomadoDesBh\" alter (\"SerieDocumento\" NVARCHAR(20) not null)";
            }
            else
            {
                sql = @"Declare @ExistsColumn int,
                  @Sql nvarchar(max);

                Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'NotaDeServicoTomadoDesBh' AND COLUMN_NAME = 'SerieDocumento')

                if @ExistsColumn>0
                begin
                    Set @Sql = 'alter table [dbo].[NotaDeServicoTomadoDesBh] alter column [SerieDocumento] varchar(20)'
                    exec(@Sql);
                end";
            }
            Connection.Instance.SqlServerExecute(sql);
        }

        /// <summary>
        /// Drops the BacenCountry table rather than altering a column. HANA drops it
        /// unconditionally, and SQL Server drops it only when the table has an Id column.
        /// </summary>
        private void AlterarTamanhoDoIdDaBacenCountry()
        {
            string sql = string.Empty;
            if (Connection.Instance.IsHana)
            {
                sql = "DROP TABLE \"BacenCountry\"";
            }
            else
            {
                sql = @"Declare @ExistsColumn int,

                @Sql nvarchar(max);

                Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'BacenCountry' AND COLUMN_NAME = 'Id')

                if @ExistsColumn>0
                begin
                    Set @Sql = 'DROP table [dbo].[BacenCountry]'
                    exec(@Sql);
                end";
            }
            Connection.Instance.SqlServerExecute(sql);
        }

        /// <summary>
        /// On SQL Server, renames MovECF, MovECFItem and MovECFImposto to their mixed-case names
        /// through sp_rename in one batch. HANA needs no rename, so the method does nothing there.
        /// </summary>
        private void RenameTableTabelasECF(bool isHana)
        {
            if (!isHana)
            {
                Connection.Instance.SqlServerExecute(
                    "exec sp_rename \"MovECF\",\"MovEcf\"; exec sp_rename \"MovECFItem\",\"MovEcfItem\"; exec sp_rename \"MovECFImposto\",\"MovEcfImposto\";");
            }
        }

        /// <summary>
        /// Runs on SQL Server only, because the caller sits inside the non-HANA block. It widens
        /// CodigoServicoNumero.DescricaoCnae to varchar(1000) when the column exists.
        /// </summary>
        private void AlterSizeFieldDescricaoCanae()
        {
            Connection.Instance.SqlServerExecute(@"Declare @ExistsColumn int,
                  @Sql nvarchar(max);

                Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CodigoServicoNumero' AND COLUMN_NAME = 'DescricaoCnae')

                if @ExistsColumn>0
                begin
                    Set @Sql = 'alter table [dbo].[CodigoServicoNumero] alter column [DescricaoCnae] varchar(1000)'

                    exec(@Sql);

                end");
        }

        /// <summary>
        /// Widens NotaModelo22Config.Assunto to varchar(1000) when the table exists in sys.objects.
        /// The column itself is not checked.
        /// </summary>
        private void AlterSizeFieldAssunto()
        {
            Connection.Instance.SqlServerExecute(@"IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[NotaModelo22Config]'))
                  begin
                        alter table [dbo].[NotaModelo22Config] alter column [Assunto] varchar(1000)
                  end");
        }

        /// <summary>
        /// Copies PriceListPmc from SettingCompany into each Entidade, matching CompanyId to
        /// Entidade.ID. SettingCompany is read from DataBaseName when hosted and from DBInvOne
        /// otherwise. An entity with no matching company row gets NULL, because the scalar subquery
        /// returns no row. The copy runs only when INFORMATION_SCHEMA in the connection's current
        /// database lists SettingCompany.PriceListPmc.
        /// </summary>
        private void UpdateCampoPriceListEntidade()
        {
            var dataBaseName = Connection.Instance.ConnectionParameter.IsHostedEnvironment ? DataBaseName : "DBInvOne";
            var updateCampoPriceListPmc = $@"
                    Declare @ExistsColumn int,
                            @Sql nvarchar(max);

                    Set @ExistsColumn=(SELECT Count(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'SettingCompany' AND COLUMN_NAME = 'PriceListPmc')

                    if @ExistsColumn>0
                    begin
                        Set @Sql='
                        Update [{DataBaseName}]..Entidade set PriceListPmc =
                        (Select T.PriceListPmc
                            From [{dataBaseName}]..SettingCompany T
	                    Where T.CompanyId=Entidade.ID
                        ) '

                       exec(@Sql);

                    end ";
            Connection.Instance.SqlServerExecute(updateCampoPriceListPmc);
        }

        /// <summary>
        /// SQL Server does not allow a primary key column to be altered while its constraint
        /// exists. PK_ModeloFiscal is therefore dropped first, ID changes to nvarchar(10) NOT NULL,
        /// the referencing ModeloFiscalReferencia column is given the same size, and the key is
        /// recreated. Reordering these statements makes the ALTER fail.
        /// </summary>
        private void AlterColumnIdModeloFiscal()
        {
            Connection.Instance.SqlServerExecute(@"If Exists (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ModeloFiscal]') AND type in (N'U'))
				begin
					ALTER TABLE ModeloFiscal DROP CONSTRAINT PK_ModeloFiscal
					ALTER TABLE [dbo].[ModeloFiscal] alter column [ID] nvarchar(10) not null
                    ALTER TABLE [dbo].[ModeloFiscalReferencia] alter column [ModeloFiscal] nvarchar(10)
					ALTER TABLE ModeloFiscal ADD CONSTRAINT PK_ModeloFiscal PRIMARY KEY (ID)
				end");
        }

        /// <summary>
        /// Widens PisCofinsF600.CNPJ to nvarchar(40) when the table exists.
        /// </summary>
        private void AlterColumnCnpjPiscofinsF600()
        {
            Connection.Instance.SqlServerExecute(@"If Exists (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[PisCofinsF600]') AND type in (N'U'))
                  begin
                      alter table [dbo].[PisCofinsF600] alter column [CNPJ] nvarchar(40)
                  end");
        }

        /// <summary>
        /// Changes the PIS/PASEP and COFINS rates of PisCofinsI100 to decimal(19, 6), keeping 6
        /// decimal places, when the table exists.
        /// </summary>
        private void BeforeUpdateFrom_3_74_8()
        {
            Connection.Instance.SqlServerExecute(@"If Exists (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[PisCofinsI100]') AND type in (N'U'))
                  begin
                      alter table [dbo].[PisCofinsI100] alter column [AliqPisPasep] decimal(19, 6)
                      alter table [dbo].[PisCofinsI100] alter column [AliqCofins] decimal(19, 6)
                  end");
        }

        /// <summary>
        /// Widens RegistroSiscoserv.CodigoNbs to nvarchar(100). The after-update handler calls it
        /// only on SQL Server.
        /// </summary>
        private void UpdateCodigoNbsSiscoServ()
        {
            Connection.Instance.SqlServerExecute(@"If Exists (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[RegistroSiscoserv]') AND type in (N'U'))
                                alter table [dbo].[RegistroSiscoserv] alter column [CodigoNbs] nvarchar(100)");
        }

        /// <summary>
        /// Resizes or retypes six RegistroSiscoserv columns in one guarded batch. Number and
        /// DocEntry become int, so existing values in them must convert to int or the batch fails.
        /// </summary>
        private void AfterUpdateFrom_3_70_1()
        {
            Connection.Instance.SqlServerExecute(@"IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[RegistroSiscoserv]') AND type in (N'U'))
                  begin
                            alter table [dbo].[RegistroSiscoserv] alter column [ArchiveName] varchar(200)
                            alter table [dbo].[RegistroSiscoserv] alter column [CardName] varchar(200)
                            alter table [dbo].[RegistroSiscoserv] alter column [Address] varchar(1000)
                            alter table [dbo].[RegistroSiscoserv] alter column [Comments] varchar(1000)
                            alter table [dbo].[RegistroSiscoserv] alter column [Number] int
                            alter table [dbo].[RegistroSiscoserv] alter column [DocEntry] int
                  end");
        }

        /// <summary>
        /// Drops dbo.pTableName only if sys.objects lists it as a user table (type U), so repeated
        /// or late calls are harmless. The name is inserted into the SQL as is, and this syntax is
        /// SQL Server only, which is why all the callers sit in the non-HANA block.
        /// </summary>
        private void DropTableIfExists(string pTableName)
        {
            var dropTableCommand = $@" IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[{pTableName}]') AND type in (N'U'))
					                         DROP TABLE [dbo].[{pTableName}] ";
            Connection.Instance.SqlServerExecute(dropTableCommand);
        }

        /// <summary>
        /// Widens QueryValidation.Query to varchar(8000) when the table exists.
        /// </summary>
        private void BeforeUpdateFrom_3_64_7()
        {
            Connection.Instance.SqlServerExecute(@"IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[QueryValidation]') AND type in (N'U'))
                                        alter table [dbo].[QueryValidation] alter column [Query] varchar(8000)");
        }

        /// <summary>
        /// Drops the GIA special events table through Connection.DropTable with no existence check
        /// of its own.
        /// </summary>
        private void BeforeUpdateFrom_3_61_5()
        {
            Connection.Instance.DropTable(DataBaseName, GIA.GIASpecialEvents.Definition.TableName);
        }

        /// <summary>
        /// Makes sixteen PerfilContribuinteSef indicator columns nullable int in one guarded batch.
        /// The after-update handler calls it for versions below 3.31.1.
        /// </summary>
        private void AfterUpdateFrom_3_31_1()
        {
            Connection.Instance.SqlServerExecute(@"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[PerfilContribuinteSef]') AND type in (N'U'))
                                        begin
                                            alter table [dbo].[PerfilContribuinteSef] alter column [IndEdId] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [PrfIssId] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [PrfIcmsId] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [PrfRidf] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [PrfRudf] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [PrfLmc] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [PrfRv] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [PrfRi] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [IndEcId] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [IndIss] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [IndIcms] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [IndSt] int NULL;
                                            alter table [dbo].[PerfilContribuinteSef] alter column [IndAt] int NULL;
											alter table [dbo].[PerfilContribuinteSef] alter column [IndIpi] int NULL;
											alter table [dbo].[PerfilContribuinteSef] alter column [IndRi] int NULL;
											alter table [dbo].[PerfilContribuinteSef] alter column [IndRt] int NULL;
                                        end
                                        ");
        }

        /// <summary>
        /// Drops the special-situation indicator table through Connection.DropTable.
        /// </summary>
        private void BeforeUpdateFrom_3_3_0()
        {
            Connection.Instance.DropTable(DataBaseName, Sped.IndicadorSituacaoEspecial.Definition.TableName);
        }

        /// <summary>
        /// A ReportLayoutAccess adapter is created only to read its TableName; that table is then
        /// dropped.
        /// </summary>
        private void BeforeUpdateFrom_3_1_7()
        {
            Connection.Instance.DropTable(DataBaseName, new ReportLayouts.ReportLayoutAccess().TableName);
        }

        /// <summary>
        /// Rebuilds ModeloFiscalReferencia with an identity Id. It creates
        /// Tmp_ModeloFiscalReferencia, copies ModeloFiscal and Referencia under an exclusive table
        /// lock, drops the old table and renames the new one into place. Old Id values are not
        /// copied, so rows are renumbered from 1. When the old table is absent, the empty temporary
        /// table is still renamed, so the table exists afterwards either way.
        /// </summary>
        private void BeforeUpdateFrom_3_1_4()
        {
            Connection.Instance.SqlServerExecute(@"BEGIN TRANSACTION
                SET QUOTED_IDENTIFIER ON
                SET ARITHABORT ON
                SET NUMERIC_ROUNDABORT OFF
                SET CONCAT_NULL_YIELDS_NULL ON
                SET ANSI_NULLS ON
                SET ANSI_PADDING ON
                SET ANSI_WARNINGS ON
                COMMIT
                BEGIN TRANSACTION

				CREATE TABLE dbo.Tmp_ModeloFiscalReferencia
					(
					Id int NOT NULL IDENTITY (1, 1),
					ModeloFiscal nvarchar(20) NULL,
					Referencia nvarchar(100) NULL
					)  ON [PRIMARY]

                IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ModeloFiscalReferencia]') AND type in (N'U'))
                begin
                     EXEC('INSERT INTO dbo.Tmp_ModeloFiscalReferencia (ModeloFiscal, Referencia)
                        SELECT ModeloFiscal, Referencia FROM dbo.ModeloFiscalReferencia WITH (HOLDLOCK TABLOCKX)')

					DROP TABLE dbo.ModeloFiscalReferencia
                end

                EXECUTE sp_rename N'dbo.Tmp_ModeloFiscalReferencia', N'ModeloFiscalReferencia', 'OBJECT'

                COMMIT");
        }

        /// <summary>
        /// Creates an adapter and binds it to the TaxOne database through Instance.DataBaseName.
        /// Every static helper below creates its adapters this way, so their queries and saves
        /// target that database.
        /// </summary>
        public static TT CreateObject<TT>() where TT : DataObject, new()
        {
            TT result = new TT();
            result.DBName = Instance.DataBaseName;
            return result;
        }

        /// <summary>
        /// Same as CreateObject&lt;TT&gt;(), but binds the adapter to the given database name. It
        /// is used when an object must read or write a company database instead of TaxOne.
        /// </summary>
        public static TT CreateObject<TT>(string companyDb) where TT : DataObject, new()
        {
            TT result = new TT();
            result.DBName = companyDb;
            return result;
        }

        /// <summary>
        /// Loads all rows of TT that match every name/value pair. Each pair adds an equality
        /// condition on the column the key names in Collumns. With no pairs, no condition is added.
        /// A key that is not a column fails at the Collumns lookup.
        /// </summary>
        public static System.Collections.Generic.List<TT> GetAll<TT>(params System.Collections.Generic.KeyValuePair<string, object>[] pParams) where TT : TableAdapter, new()
        {
            TT tableAdapterableAdapter = CreateObject<TT>();
            TableQuery tableQuery = new TableQuery(tableAdapterableAdapter, false);
            foreach (KeyValuePair<string, Object> param in pParams)
            {
                tableQuery.Where.Add(new QueryParam(tableAdapterableAdapter.Collumns[param.Key],param.Value));
            }
            return tableAdapterableAdapter.FillCollection(tableQuery);
        }

        /// <summary>
        /// Loads TT rows with a single ordering on the named column and no filter. The direction is
        /// whatever OrderBy defaults to.
        /// </summary>
        public static System.Collections.Generic.List<TT> ObterTodosOrdenados<TT>(string campoParaOrdenacao) where TT : TableAdapter, new()
        {
            TT tableAdapterableAdapter = CreateObject<TT>();
            TableQuery tableQuery = new TableQuery(tableAdapterableAdapter, false);
            tableQuery.OrderBy.Add(new OrderBy(new QueryParam(tableAdapterableAdapter.Collumns[campoParaOrdenacao])));
            return tableAdapterableAdapter.FillCollection(tableQuery);
        }

        /// <summary>
        /// Single-condition form of GetAll: the rows whose fieldName column equals value.
        /// </summary>
        public static System.Collections.Generic.List<TTableAdapterableAdapter> GetAll<TTableAdapterableAdapter>(object value, string fieldName) where TTableAdapterableAdapter : TableAdapter, new()
        {
            TTableAdapterableAdapter tableAdapterableAdapter = CreateObject<TTableAdapterableAdapter>();
            TableQuery tableQuery = new TableQuery(tableAdapterableAdapter, false);
            tableQuery.Where.Add(new QueryParam(tableAdapterableAdapter.Collumns[fieldName], value));
            return tableAdapterableAdapter.FillCollection(tableQuery);
        }

        /// <summary>
        /// Loads the TT row whose single key field equals pId. When no row is found, it returns a
        /// fresh unloaded adapter instead of null, so callers must check the key, as the overload
        /// below does.
        /// </summary>
        public static TT GetByKey<TT>(object pId) where TT : TableAdapter, new()
        {
            TT val = DBTaxOne.CreateObject<TT>();

            // Composite keys are rejected. With zero key fields, First() throws
            // InvalidOperationException instead.
            if (val.KeyFields.Count > 1)
            {
                throw new Exception("Quantidade de chaves primária inválidas");
            }

            val.KeyFields.First<TableAdapterField>().Value = pId;

            // On a miss the partly filled adapter is replaced by a new one, so no stale field
            // values leak out.
            if (!val.GetByKey())
            {
                val = DBTaxOne.CreateObject<TT>();
            }
            return val;
        }

        /// <summary>
        /// Strict lookup. The fresh adapter returned on a miss does not carry pId in its key, so
        /// comparing the string forms of the key and pId detects the miss. For example,
        /// GetByKey&lt;Entidade&gt;(5, "entidade") throws "Não encontrado entidade com o código 5"
        /// when no such row exists.
        /// </summary>
        public static TT GetByKey<TT>(object pId, string pObjectDescription) where TT : TableAdapter, new()
        {
            TT val = DBTaxOne.GetByKey<TT>(pId);
            if (val.KeyFields.First<TableAdapterField>().Value.To<string>() != pId.To<string>())
            {
                throw new Exception($"Não encontrado {pObjectDescription} com o código {pId}");
            }
            return val;
        }

        /// <summary>
        /// Data migrations that run after the base adapter has updated the schema. SQL Server runs
        /// the long legacy chain and then always rebuilds the temporary-table indexes, while HANA
        /// runs only the two transaction-company steps. Both then run the shared steps, and
        /// UpdateReports runs on every update regardless of version.
        /// </summary>
        void MyReports_OnAfterUpdateVersion(object sender, DBEventArgs e)
        {
            if (Connection.Instance.IsHana == false)
            {
                if (e.OldVersion <= new Version("2.9"))
                    UpdateFrom_2_9();
                if (e.OldVersion <= new Version("3.4.3"))
                {
                    UpdateFrom_3_4_3();
                }
                if (e.OldVersion <= new Version("3.6.0"))
                {
                    UpdateFrom_3_6_0();
                }
                if (e.OldVersion <= new Version("3.10.1"))
                {
                    UpdateFrom_3_10_1();
                }
                if (e.OldVersion <= new Version("3.16.0"))
                {
                    UpdateFrom_3_16_0();
                }
                if (e.OldVersion <= new Version("3.16.2"))
                {
                    UpdateFrom_3_16_2();
                }
                if (e.OldVersion <= new Version("3.18.4"))
                {
                    AlterTypeDeclaracaoExportacao();
                }
                if (e.OldVersion < new Version("3.31.1"))
                {
                    AfterUpdateFrom_3_31_1();
                }
                if (e.OldVersion < new Version("3.33.2"))
                {
                    AlterCstIcmsMovEcfItem();
                }
                if (e.OldVersion <= new Version("3.41.1"))
                {
                    UpdateObservacoesIniciaisFinaisEntidade();
                }
                if (e.OldVersion <= new Version("3.59.5"))
                {
                    UpdateIdConteudoSef();
                }
                if (e.OldVersion <= new Version("3.62.2"))
                {
                    UpdateProcessoUtilizacao();
                }
                if (e.OldVersion <= new Version("3.62.12"))
                {
                    UpdateAliqPisCofinsMovEcfItem();
                }
                if (e.OldVersion < new Version("3.70.1"))
                {
                    AfterUpdateFrom_3_70_1();
                }
                if (e.OldVersion <= new Version("3.71.2"))
                {
                    AfterUpdateFrom_3_71_2();
                }
                if (e.OldVersion <= new Version("3.72.0"))
                {
                    UpdateCodigoNbsSiscoServ();
                }
                if (e.OldVersion <= new Version("3.72.3"))
                {
                    MigrarProcessoUtilizacaoInvoiceOne();
                }
                if (e.OldVersion <= new Version("3.86.1")) UpdateCampoPriceListEntidade();
                // Runs on every SQL Server update, not only for old versions, so new temporary
                // tables get their indexes on the next upgrade.
                CreateIndex();
            }
            else
            {
                // For a HANA database at or below 3.6.0, both guards match and UpdateTransCompany
                // runs twice, once from each step.
                if (e.OldVersion <= new Version("3.10.1"))
                {
                    UpdateFrom_3_10_1();
                }
                if (e.OldVersion <= new Version("3.6.0"))
                {
                    UpdateFrom_3_6_0();
                }
            }

            // From here the steps apply to both dialects. The resizes take their target size from
            // the current entity column definition, so the database column follows the model.
            if (e.OldVersion <= new Version("3.98.19.4237"))
                AlterarTamanhoDoCampoNumeroRegistroNaDeclaracaoExportacao();
            if (e.OldVersion <= new Version("3.98.19.4229"))
                AlterarSerailDaNotaDeServicoTomado();
            if (e.OldVersion <= new Version("3.98.19.4229"))
                AlterarSerailDaNotaDeServicoPrestado();
            if (e.OldVersion <= new Version("3.98.19.5228"))
                AlterarTamanhoDoCampoNumeroDeclarcaoNaDeclaracaoExportacao();
            if (e.OldVersion <= new Version("18.11.29.7663"))
                AlterarTamanhoDoCampoUnicadeMovEcfItem();
            if (e.OldVersion <= new Version("25.8.12.48598"))
                AlterarCampoDescModeloTabelaNotaDeServicoPrestadoDesBh();
            if (e.OldVersion <= new Version("26.4.20.57441"))
                AtualizarCampoConsiderarAbnt5891DaNfse();
            if (e.OldVersion <= new Version("26.7.31.425"))
                AtualizarCamposNfseNacional();
            // Runs after every version step, so report definitions are refreshed even when no
            // migration applied.
            UpdateReports();
        }

        /// <summary>
        /// Copies each listed national NFS-e emission parameter from ParametrosDeEmissaoNacional
        /// into SettingEntityEnv, one column per statement, for rows whose UsarPadraoNacional flag
        /// is '1'. A column missing from the source table is skipped. An error on any column is
        /// wrapped and stops the remaining columns. The whole step is skipped when the source table
        /// does not exist.
        /// </summary>
        private void AtualizarCamposNfseNacional()
        {
            if (!Connection.Instance.ExistsTable(DataBaseName, GaldeZa.DI.Nfse.ParametrosDeEmissaoNacional.Definition.TableName))
                return;

            var colunas = new[]
            {
                ParametrosDeEmissaoNacional.FieldsName.UseDocForPartner,
                ParametrosDeEmissaoNacional.FieldsName.UseCustomDescription,
                ParametrosDeEmissaoNacional.FieldsName.ConcatenateItemDescriptionWithComments,
                ParametrosDeEmissaoNacional.FieldsName.ConcatenateItemDescriptionWithHeader,
                ParametrosDeEmissaoNacional.FieldsName.ConcatenateItemDescriptionWithFooter,
                ParametrosDeEmissaoNacional.FieldsName.InfoWithComments,
                ParametrosDeEmissaoNacional.FieldsName.InfoWithHeader,
                ParametrosDeEmissaoNacional.FieldsName.InfoWithFooter,
                ParametrosDeEmissaoNacional.FieldsName.TempoDeReenvio,
                ParametrosDeEmissaoNacional.FieldsName.UseCustomObservation,
                ParametrosDeEmissaoNacional.FieldsName.UseCustomSequenceRPS,
                ParametrosDeEmissaoNacional.FieldsName.NextRPS,
                ParametrosDeEmissaoNacional.FieldsName.ConsiderarDataDocumento,
                ParametrosDeEmissaoNacional.FieldsName.SaveInvoiceAuthorized,
                ParametrosDeEmissaoNacional.FieldsName.UsePartnerWithoutAddress,
                ParametrosDeEmissaoNacional.FieldsName.SaveNumDfe,
                ParametrosDeEmissaoNacional.FieldsName.DontSendCanceledDocument,
                ParametrosDeEmissaoNacional.FieldsName.UpdateNumKeyNfse,
                ParametrosDeEmissaoNacional.FieldsName.NotCancelForStatusClosed,
                ParametrosDeEmissaoNacional.FieldsName.ReenviarNfseComErroIterno,
                ParametrosDeEmissaoNacional.FieldsName.WaitingMinutesConsult,
                ParametrosDeEmissaoNacional.FieldsName.UsarNumNfseComoNomeDoXmlAutorizado,
                ParametrosDeEmissaoNacional.FieldsName.UsarEnderecoDeCobranca,
                ParametrosDeEmissaoNacional.FieldsName.ValidarBoletosBankPlus,
                ParametrosDeEmissaoNacional.FieldsName.BloquearCancelamentoBank,
                ParametrosDeEmissaoNacional.FieldsName.AlterarStatusBoletoBank,
                ParametrosDeEmissaoNacional.FieldsName.MetodoDeEnvio,
                ParametrosDeEmissaoNacional.FieldsName.UsarCampoCustomizadoParaDescricaoDosItens,
                ParametrosDeEmissaoNacional.FieldsName.CampoCustomizadoParaDescricaoDosItens,
                ParametrosDeEmissaoNacional.FieldsName.RegimeApuracaoSimplesNacional,
                ParametrosDeEmissaoNacional.FieldsName.NaoEnviarInscricaoMunicipalDoPrestador
            };

            foreach (var coluna in colunas)
            {
                try
                {
                    // Only the source table is checked for the column. The column name is written
                    // unquoted into the SQL Server statement and quoted into the HANA one.
                    if (!Connection.Instance.ExistsColumn(DataBaseName, ParametrosDeEmissaoNacional.Definition.TableName, coluna))
                        continue;

                    var isHana = Connection.Instance.IsHana;

                    // SQL Server form: an UPDATE ... FROM join that copies the value for every
                    // matched row, including NULL source values.
                    var sqlUpdateSqlServer = $@"UPDATE T0
                                      SET T0.{coluna} = T1.{coluna}
                                      FROM {SettingEntityEnv.Definition.TableName} T0
                                      INNER JOIN {ParametrosDeEmissaoNacional.Definition.TableName} T1
                                             ON T1.{SettingEntityEnv.FieldsName.EntityId} = T0.{ParametrosDeEmissaoNacional.FieldsName.EntityId}
                                      WHERE T0.{SettingEntityEnv.FieldsName.UsarPadraoNacional} = '1'";

                    // HANA form: a correlated subquery sets the value, and the EXISTS clause
                    // limits the update to rows whose matching source value is not NULL. An entity
                    // without a source row or with a NULL there keeps its current value.
                    var sqlUpdateHana = $@"UPDATE ""{SettingEntityEnv.Definition.TableName}"" T0
                                       SET ""{coluna}"" = 
                                       (    
                                          SELECT T1.""{coluna}""
                                          FROM ""{ParametrosDeEmissaoNacional.Definition.TableName}"" T1
                                          WHERE T1.""{ParametrosDeEmissaoNacional.FieldsName.EntityId}"" = T0.""{SettingEntityEnv.FieldsName.EntityId}"" 
                                       )
                                       WHERE T0.""{SettingEntityEnv.FieldsName.UsarPadraoNacional}"" = '1'
                                       AND EXISTS 
                                       ( 
                                         SELECT 1
                                         FROM ""{ParametrosDeEmissaoNacional.Definition.TableName}"" T1
                                         WHERE T1.""{ParametrosDeEmissaoNacional.FieldsName.EntityId}"" = T0.""{SettingEntityEnv.FieldsName.EntityId}""
                                         AND T1.""{coluna}"" IS NOT NULL 
                                       );";

                    Connection.Instance.SqlServerExecute(isHana ? sqlUpdateHana : sqlUpdateSqlServer);
                }
                catch (Exception val)
                {
                    throw new Exception(string.Format("{0} {1} - {2} - {3}", errMsg, val.Message, val.InnerException, val.StackTrace), val);
                }
            }
        }

        /// <summary>
        /// Resizes MovEcfItem.Unidade to the size declared for that column in the current
        /// MovEcfItem definition. If the definition says 10, the statement ends in NVARCHAR(10).
        /// There is no existence check, so the table must exist.
        /// </summary>
        private void AlterarTamanhoDoCampoUnicadeMovEcfItem()
        {

            Action<int> alterTable = (size) =>
                {
                    string sql = Connection.Instance.IsHana ?
                        $"ALTER TABLE \"MovEcfItem\" ALTER (\"Unidade\" NVARCHAR({size}))" :
                        $"ALTER TABLE [dBO].[MovEcfItem] ALTER COLUMN [Unidade] NVARCHAR({size})";
                    Connection.Instance.SqlServerExecute(sql);
                };

            var tableDefinition = new GaldeZa.DI.ImpressoraFiscal.MovEcfItem();
            var collunmsTable = tableDefinition.Collumns[GaldeZa.DI.ImpressoraFiscal.MovEcfItem.FieldsName.Unidade];
            alterTable(collunmsTable.Size);
        }

        /// <summary>
        /// Sets DeclaracaoExportacao.NumeroDeclaracao to the size in the current entity definition,
        /// using the dialect-specific ALTER in the lambda.
        /// </summary>
        private void AlterarTamanhoDoCampoNumeroDeclarcaoNaDeclaracaoExportacao()
        {
            Action<int> alterTable = (size) =>
            {
                string sql = Connection.Instance.IsHana ?
                    $"ALTER TABLE \"DeclaracaoExportacao\" ALTER (\"NumeroDeclaracao\" NVARCHAR({size}))" :
                    $"ALTER TABLE [dBO].[DeclaracaoExportacao] ALTER COLUMN [NumeroDeclaracao] NVARCHAR({size})";
                Connection.Instance.SqlServerExecute(sql);
            };
            var tableDefinition = new GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao();
            var collunmsTable = tableDefinition.Collumns[DeclaracaoExportacao.FieldsName.NumeroDeclaracao];
            alterTable(collunmsTable.Size);
        }
        /// <summary>
        /// Sets DeclaracaoExportacao.NumeroRegistro to the size in the current entity definition,
        /// in the same way as NumeroDeclaracao.
        /// </summary>
        private void AlterarTamanhoDoCampoNumeroRegistroNaDeclaracaoExportacao()
        {
            Action<int> alterTable = (size) =>
           {
               string sql = Connection.Instance.IsHana ?
                   $"ALTER TABLE \"DeclaracaoExportacao\" ALTER (\"NumeroRegistro\" NVARCHAR({size}))" :
                   $"ALTER TABLE [dBO].[DeclaracaoExportacao] ALTER COLUMN [NumeroRegistro] NVARCHAR({size})";
               Connection.Instance.SqlServerExecute(sql);
           };

            var tableDefinition = new GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao();
            var collunmsTable = tableDefinition.Collumns[DeclaracaoExportacao.FieldsName.NumeroRegistro];
            alterTable(collunmsTable.Size);
        }

        /// <summary>
        /// Copies usages from SettingTaxComp and SettingTaxTransf into UtilizacaoProcesso in
        /// TaxOne, with status 1 and 3 respectively. The source database is DataBaseName when
        /// hosted and DBInvOne otherwise. UsageName becomes the usage id as text, so UsageId 12
        /// gives '12'. The NOT IN filter skips a usage already recorded for the same company. The
        /// existence check covers only SettingTaxComp.
        /// </summary>
        private void MigrarProcessoUtilizacaoInvoiceOne()
        {
            var dataBaseName = Connection.Instance.ConnectionParameter.IsHostedEnvironment ? DataBaseName : @"DBInvOne";

            string sql = $@"If Exists (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[{dataBaseName}]..[SettingTaxComp]') AND type in (N'U'))
                  begin
                      Insert into [{DataBaseName}]..UtilizacaoProcesso
                      Select
	                       [UsageId]
                          ,[EntidadeId] = [CompanyId]
                          ,[UsageName] = Convert(varchar,[UsageId])
                          ,[UtilizacaoProcessoStatusId] = 1 -- Complemento de Imposto
                      From [{dataBaseName}]..[SettingTaxComp]
                      Where [UsageId] not in ( Select [UsageId] From [{DataBaseName}]..UtilizacaoProcesso where [EntidadeId] = [CompanyId] )

                      Insert into [{DataBaseName}]..UtilizacaoProcesso
                      Select
	                       [UsageId]
                          ,[EntidadeId] = [CompanyId]
                          ,[UsageName] = Convert(varchar,[UsageId])
                          ,[UtilizacaoProcessoStatusId] = 3 -- Transferência de Imposto
                      From [{dataBaseName}]..[SettingTaxTransf]
                      Where [UsageId] not in ( Select [UsageId] From [{DataBaseName}]..UtilizacaoProcesso where [EntidadeId] = [CompanyId] )
                  end";
            Connection.Instance.SqlServerExecute(sql);
        }

        /// <summary>
        /// Fills AjusteApuracaoUF.SefazID from Sefaz on rows where SefazID is still NULL, leaving
        /// rows already set untouched.
        /// </summary>
        private void AfterUpdateFrom_3_71_2()
        {
            var sqlUpdateCodigoObrigEfdApuracaoUf = $@"  update [{GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoUF.Definition.TableName}]
                    set {GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoUF.FieldsName.SefazID} = {GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoUF.FieldsName.Sefaz}
                    where {GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoUF.FieldsName.SefazID} is null";
            Connection.Instance.SqlServerExecute(sqlUpdateCodigoObrigEfdApuracaoUf);
        }

        /// <summary>
        /// Rows where either rate is NULL get both PIS and COFINS rates set to 0.0. A row with
        /// AliqPis 1.65 and AliqCofins NULL ends with both at 0.0.
        /// </summary>
        private void UpdateAliqPisCofinsMovEcfItem()
        {
            var updatePisCofinsMovEcfItem = $@"update {GaldeZa.DI.ImpressoraFiscal.MovEcfItem.Definition.TableName}
                          Set {GaldeZa.DI.ImpressoraFiscal.MovEcfItem.FieldsName.AliqPis} = 0.0, {GaldeZa.DI.ImpressoraFiscal.MovEcfItem.FieldsName.AliqCofins} = 0.0
                          where {GaldeZa.DI.ImpressoraFiscal.MovEcfItem.FieldsName.AliqPis} is null or {GaldeZa.DI.ImpressoraFiscal.MovEcfItem.FieldsName.AliqCofins} is null";
            Connection.Instance.SqlServerExecute(updatePisCofinsMovEcfItem);
        }

        /// <summary>
        /// Seeds UtilizacaoProcesso from EntidadeComplementoImposto, but only when
        /// UtilizacaoProcesso is still empty, so it never runs twice over existing data. Each
        /// record gets the entity, the usage id, the complement-of-tax status and the usage name
        /// read from that entity's company database through B1Helper. When the usage is not found,
        /// the name stays unset. All records are saved in one SaveLines call.
        /// </summary>
        void UpdateProcessoUtilizacao()
        {
            if (GetAll<UtilizacaoProcesso>().Any()) return;
            var entidadeComplementoImpostos = GetAll<EntidadeComplementoImposto>();

            if (!entidadeComplementoImpostos.Any()) return;

            var utilizacaoProcessos = new List<UtilizacaoProcesso>();

            foreach (var entidadeComplementoImposto in entidadeComplementoImpostos)
            {
                var utilizacaoProcesso = CreateObject<UtilizacaoProcesso>();
                utilizacaoProcesso.EntidadeId = entidadeComplementoImposto.EntidadeId;
                Entidade entidade = GetByKey<Entidade>(entidadeComplementoImposto.EntidadeId);
                utilizacaoProcesso.UsageId = entidadeComplementoImposto.UsageId;

                var usages = Obberel.DI.B1.Helpers.B1Helper.GetAll<Obberel.DI.B1.Usages.Usage>(entidade.CompanyDb, new KeyValuePair<string, object>(Obberel.DI.B1.Usages.Usage.FieldsName.ID, entidadeComplementoImposto.UsageId));

                var usage = usages.FirstOrDefault();

                if (usage != null) utilizacaoProcesso.UsageName = usage.UsageName;

                utilizacaoProcesso.UtilizacaoProcessoStatusEnum = UtilizacaoProcessoStatusEnum.ComplementoDeImposto;

                utilizacaoProcessos.Add(utilizacaoProcesso);
            }

            if (utilizacaoProcessos.Any())
                SaveLines(utilizacaoProcessos);
        }

        /// <summary>
        /// Deletes the SEF content rows with IDs 20, 21, 30 and 91, and moves settings that pointed
        /// at them to 0, 1, 2 and 3 respectively. A SettingSef with ConteudoArquivoId 30 ends with
        /// 2.
        /// </summary>
        void UpdateIdConteudoSef()
        {
            var sqlUpdate = @"delete from ConteudoArquivoSef where ID in (20,21,30,91)
                          update SettingSef Set ConteudoArquivoId = 0 Where ConteudoArquivoId = 20
                          update SettingSef Set ConteudoArquivoId = 1 Where ConteudoArquivoId = 21
                          update SettingSef Set ConteudoArquivoId = 2 Where ConteudoArquivoId = 30
                          update SettingSef Set ConteudoArquivoId = 3 Where ConteudoArquivoId = 91";
            Connection.Instance.SqlServerExecute(sqlUpdate);
        }
        /// <summary>
        /// Sets both Iniciais and Finais to 1 on every Entidade where either is NULL, including
        /// rows where the other flag already had a value.
        /// </summary>
        void UpdateObservacoesIniciaisFinaisEntidade()
        {
            var sqlUpdate = $@"Update [dbo].[Entidade] Set {Entidade.FieldsName.Iniciais} = 1, {Entidade.FieldsName.Finais} = 1 where ( {Entidade.FieldsName.Iniciais} is null or {Entidade.FieldsName.Finais} is null )";
            Connection.Instance.SqlServerExecute(sqlUpdate);
        }
        /// <summary>
        /// Widens MovEcfItem.CstIcms to nvarchar(6) with no existence check.
        /// </summary>
        private void AlterCstIcmsMovEcfItem()
        {
            Connection.Instance.SqlServerExecute(@"alter table [dbo].[MovEcfItem] alter Column [CstIcms] nvarchar(6)");
        }




        /// <summary>
        /// Resizes the conhecimento, registro and declaração number columns of
        /// DeclaracaoExportacao, in that order, to the sizes in the current entity definition. The
        /// table is addressed by three-part name in DataBaseName, so the statement does not depend
        /// on the connection's current database.
        /// </summary>
        private void AlterTypeDeclaracaoExportacao()
        {
            Action<string, int> aumentarTamanhoColunaString = (fieldName, size) =>
            {
                var alterTable = $"Alter Table [{DataBaseName}]..[{DeclaracaoExportacao.Definition.TableName}] alter Column {fieldName} nvarchar({size})";
                Connection.Instance.SqlServerExecute(alterTable);
            };

            var declaracaoExportacao = new DeclaracaoExportacao();
            var numeroDeclaracao = declaracaoExportacao.Collumns[DeclaracaoExportacao.FieldsName.NumeroDeclaracao];
            var numeroRegistro = declaracaoExportacao.Collumns[DeclaracaoExportacao.FieldsName.NumeroRegistro];
            var numeroConhecimento = declaracaoExportacao.Collumns[DeclaracaoExportacao.FieldsName.NumeroConhecimento];

            aumentarTamanhoColunaString(numeroConhecimento.Name, numeroConhecimento.Size);
            aumentarTamanhoColunaString(numeroRegistro.Name, numeroRegistro.Size);
            aumentarTamanhoColunaString(numeroDeclaracao.Name, numeroDeclaracao.Size);
        }

        private void UpdateFrom_3_16_2()
        {

        }

        /// <summary>
        /// For each Entidade that has no CstComCreditContrib rows yet, saves what
        /// CstComCreditContrib.GetBy returns for that entity. Entities that already have rows are
        /// left alone, so a rerun adds nothing.
        /// </summary>
        private void UpdateFrom_3_16_0()
        {
            var entidades = GetAll<Entidade>();

            foreach (var e in entidades)
            {
                var cstComCreditContribExistente = GetAll<GaldeZa.DI.PisCofins.Settings.CstComCreditContrib>(
                    new KeyValuePair<string, object>(GaldeZa.DI.PisCofins.Settings.CstComCreditContrib.FieldsName.EntidadeId, e.ID));

                if (cstComCreditContribExistente.IsEmpty())
                {
                    var cstComCreditContrib = GaldeZa.DI.PisCofins.Settings.CstComCreditContrib.GetBy(e.ID);
                    SaveLines(cstComCreditContrib.ToList());
                }
            }
        }

        /// <summary>
        /// Hands the working-table adapters from GetTempTables to CreateIndexService. It is used
        /// after creation and after each SQL Server update.
        /// </summary>
        private void CreateIndex()
        {
            TabelasTemporarias.CreateIndexService.CreateIndex(GetTempTables().ToArray());
        }

        private void UpdateFrom_3_10_1()
        {
            UpdateTransCompany();
        }

        private void UpdateFrom_3_6_0()
        {
            UpdateTransCompany();
        }

        /// <summary>
        /// Collects the distinct CompanyDb values of all entities, grouped so each database appears
        /// once, and asks TransService to create its objects in each where they are missing.
        /// </summary>
        static void UpdateTransCompany()
        {
            GaldeZa.DI.TransNotificationValidation.TransService.CreateIfNotExists(GetAll<Entidade>().GroupBy(c => c.CompanyDb).Select(c => c.Key).ToList());
        }

        /// <summary>
        /// Removes duplicate tax-code rows first and then duplicate usage rows.
        /// </summary>
        void UpdateFrom_3_4_3()
        {
            DeleteTaxCodeDuplicates();

            DeleteUsageDuplicates();
        }

        /// <summary>
        /// Each pass deletes the lowest Id of every (EntidadeId, UsageId) group that still has more
        /// than one row, and ten passes run. A group with Ids 5, 7 and 9 loses 5, then 7, and keeps
        /// 9. A group of n rows ends with max(1, n - 10) rows.
        /// </summary>
        private static void DeleteUsageDuplicates()
        {
            foreach (var i in Enumerable.Range(1, 10))
            {
                Connection.Instance.SqlServerExecute(@"Delete From UsagePisCofins Where Id In (
	                Select
		                Id = Min(Id)
	                From
		                UsagePisCofins
	                Group By
		                EntidadeId, UsageId
	                Having COUNT(UsageId) > 1
	                 )");
            }
        }

        /// <summary>
        /// Same ten-pass cleanup for TaxCodePisCofins grouped by (EntidadeId, TaxCode); the row
        /// with the highest Id in each group survives.
        /// </summary>
        private static void DeleteTaxCodeDuplicates()
        {
            foreach (var i in Enumerable.Range(1, 10))
            {
                Connection.Instance.SqlServerExecute(@"Delete From TaxCodePisCofins Where Id In (
	            Select
		            Id = Min(Id)
	            From
		            TaxCodePisCofins
	            Group By
		            EntidadeId, TaxCode
	            Having COUNT(TaxCode) > 1 )");
            }
        }

        /// <summary>
        /// Recomputes every ApuracaoPeriodo status: 2 when at least one ApuracaoPeriodoResumo row
        /// references the period, otherwise 1.
        /// </summary>
        void UpdateFrom_2_9()
        {
            Connection.Instance.SqlServerExecute(@"Update
	            ApuracaoPeriodo
            Set
	            Status = B.NovoStatus From
	            ( Select
		            ID,
		            T0.Status,
		            NovoStatus = case when
			            (Select COUNT(*) From ApuracaoPeriodoResumo T1 Where T1.PeriodoApuracao = T0.ID) > 0 Then 2 else 1 end
	             From
		             ApuracaoPeriodo T0 ) B
            Where
               ApuracaoPeriodo.ID = B.ID");
        }

        /// <summary>
        /// After a new database is created, the fiscal reports are added. On SQL Server the
        /// temporary-table indexes are also built; HANA skips the indexes here just as it does on
        /// update.
        /// </summary>
        void myReports_OnAfterCreateDataBase(object sender, DBEventArgs e)
        {
            AddReports();
            if (Connection.Instance.IsHana == false)
            {
                CreateIndex();
            }
        }

        private static void UpdateReports()
        {
            var fiscalReportsHelper = new FiscalReportsHelper();
            fiscalReportsHelper.Update();
        }

        private static void AddReports()
        {
            var fiscalReportsHelper = new FiscalReportsHelper();
            fiscalReportsHelper.Add();
        }

        /// <summary>
        /// Saves the whole list through one adapter bound to TaxOne, so the rows are written to
        /// that database.
        /// </summary>
        public static void SaveLines<T>(System.Collections.Generic.IList<T> pIList) where T : TableAdapter, new()
        {
            T val = DBTaxOne.CreateObject<T>();
            val.SaveLines<T>(pIList);
        }

        /// <summary>
        /// Wraps a single object in a list so it goes through the same SaveLines path as batches.
        /// </summary>
        public static void Save<T>(T pObj) where T : TableAdapter, new()
        {
            List<T> l = new List<T> { pObj };
            DBTaxOne.SaveLines(l);
        }

        /// <summary>
        /// Returns the smallest local TCP port among the server's TCP/TSQL connections, with NULL
        /// ports counted as 0. Any exception, such as lacking permission on
        /// sys.dm_exec_connections, yields 0, so 0 means the port could not be determined.
        /// </summary>
        public static int GetTcpPortSqlServerInstance()
        {
	        try
	        {
                var sql = @"SELECT Min(IsNull(local_tcp_port,0)) as Port
                                   FROM  [master].sys.dm_exec_connections
                                   WHERE net_transport = 'TCP'
                                     And protocol_type = 'TSQL'";

				var val = Connection.Instance.SqlExecuteScalar<int>(sql);

				return val;
	        }
	        catch (Exception e)
	        {
		        return 0;
	        }
        }


        /// <summary>
        /// Returns the database name of the shared Instance, the same name CreateObject binds to
        /// adapters.
        /// </summary>
        public static string DBName()
        {
            return Instance.DataBaseName;
        }
    }
}
