/*
 * Serves the SPED Fiscal bookkeeping records (SpedFiscalSetting) of entities. It finds them by
 * entities and period, lists one entity's records as a DataTable, creates a new record from a set
 * of parameters, removes one, and generates the file. Generation goes through
 * GerarArquivoViaCodigo, which loads the entity for its tax id and hands a FiscalStore built by
 * ObterParametros to SpedFiscalArquivo. Only after the file is created does GerarArquivoSped stamp
 * the record with the user, directory and time and update it.
 */
using GaldeZa.DI.Entidades;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using Obberel.DI.SqlDialects;
using GaldeZa.DI.Script.SpedFiscal;

namespace GaldeZa.DI.SpedFiscal
{
    public class SpedFiscalServico
    {
        /// <summary>
        /// Returns the records whose entity is among the given ones, found with an In condition on
        /// their IDs, and whose DataInicial and DataFinal match dataInicio and dataFim. For a
        /// one-month period, for example, only records set up for that exact month come back, not
        /// records that merely overlap it.
        /// </summary>
        public List<SpedFiscalSetting> ObterEscrituracaoPorData(List<Entidade> entidades, DateTime dataInicio, DateTime dataFim)
        {
            var ids = entidades.Select(c => c.ID).ToArray();
            SpedFiscalSetting cnd = DBTaxOne.CreateObject<SpedFiscalSetting>();

            TableQuery tq = new TableQuery(cnd, false);
            tq.Where.Add(new QueryParam(cnd.Collumns[SpedFiscalSetting.FieldsName.EntidadeId], eCondition.In, ids));
            tq.Where.Add(new QueryParam(cnd.Collumns[SpedFiscalSetting.FieldsName.DataInicial], dataInicio));
            tq.Where.Add(new QueryParam(cnd.Collumns[SpedFiscalSetting.FieldsName.DataFinal], dataFim));

            return cnd.FillCollection<SpedFiscalSetting>(tq).ToList();
        }

        /// <summary>
        /// Builds the Entidade field set used when entities are listed: ID, NomeFantasia, CNPJ and
        /// UF, taken from a query over Entidade aliased T0. The query is never run; it only
        /// supplies the field objects.
        /// </summary>
        public TableAdapterFieldCollection ObterColunas()
        {
            TableQuery query = new TableQuery(new Entidade(), true, "T0");

            TableAdapterFieldCollection tableAdapterFieldCollections = new TableAdapterFieldCollection
            {
                query.Fields[Entidade.FieldsName.ID],
                query.Fields[Entidade.FieldsName.NomeFantasia],
                query.Fields[Entidade.FieldsName.CNPJ],
                query.Fields[Entidade.FieldsName.UF]
            };

            return tableAdapterFieldCollections;
        }

        /// <summary>
        /// Builds the select for one entity's records, ordered by DataInicial descending so the
        /// latest period comes first. The SQL dialect generator turns it into a pair whose two
        /// items are passed to SqlServerQuery, and the raw DataTable is returned rather than
        /// SpedFiscalSetting objects.
        /// </summary>
        public DataTable ObterEscrituracao(int entidadeId)
        {
            SpedFiscalSetting cnd = DBTaxOne.CreateObject<SpedFiscalSetting>();

            TableQuery query = new TableQuery(cnd, false);
            query.Where.Add(new QueryParam(cnd.Collumns[SpedFiscalSetting.FieldsName.EntidadeId], entidadeId));
            query.OrderBy.Add(new OrderBy(new QueryParam(cnd.Collumns[SpedFiscalSetting.FieldsName.DataInicial]), eOrder.DESC));

            var statment = SqlDialectFactory.Generator.GetSelectStatment(query);

            var dtStatement = Connection.Instance.SqlServerQuery(statment.Item1 , statment.Item2);
            return dtStatement;
        }
        /// <summary>
        /// Creates and adds a new record that copies the settings of parametrosSpedFiscal but
        /// belongs to the given entity: EntidadeId comes from entidade.ID, not from the source. Id
        /// is reset to 0 and StateRecord is set to eState.Add, so the copy is inserted as its own
        /// row. DataArquivo is not carried over.
        /// </summary>
        public void NovoPeriodoSpedFiscal(SpedFiscalSetting parametrosSpedFiscal, Entidade entidade)
        {
            var escrituracao = DBTaxOne.CreateObject<SpedFiscalSetting>();
            escrituracao.Id = 0;
            escrituracao.EntidadeId = entidade.ID;
            escrituracao.DataInicial = parametrosSpedFiscal.DataInicial;
            escrituracao.DataFinal = parametrosSpedFiscal.DataFinal;
            escrituracao.FinalidadeArquivoId = parametrosSpedFiscal.FinalidadeArquivoId;
            escrituracao.BlocoH = parametrosSpedFiscal.BlocoH;
            escrituracao.BlocoHMotivo = parametrosSpedFiscal.BlocoHMotivo;
            escrituracao.PerfilId = parametrosSpedFiscal.PerfilId;
            escrituracao.Registro1100 = parametrosSpedFiscal.Registro1100;
            escrituracao.Registro1200 = parametrosSpedFiscal.Registro1200;
            escrituracao.Registro1300 = parametrosSpedFiscal.Registro1300;
            escrituracao.Registro1390 = parametrosSpedFiscal.Registro1390;
            escrituracao.Registro1400 = parametrosSpedFiscal.Registro1400;
            escrituracao.Registro1500 = parametrosSpedFiscal.Registro1500;
            escrituracao.Registro1600 = parametrosSpedFiscal.Registro1600;
            escrituracao.Registro1700 = parametrosSpedFiscal.Registro1700;
            escrituracao.Registro1800 = parametrosSpedFiscal.Registro1800;
            escrituracao.InventarioFiscalId = parametrosSpedFiscal.InventarioFiscalId;
            escrituracao.BlocoG = parametrosSpedFiscal.BlocoG;
            escrituracao.BlocoK = parametrosSpedFiscal.BlocoK;
            escrituracao.VersaoValidacao = parametrosSpedFiscal.VersaoValidacao;
            escrituracao.GerarRegistro173 = parametrosSpedFiscal.GerarRegistro173;
            escrituracao.GerarRegistroC113 = parametrosSpedFiscal.GerarRegistroC113;
            escrituracao.GerarRegistroC116 = parametrosSpedFiscal.GerarRegistroC116;
            escrituracao.GerarRegistroC176 = parametrosSpedFiscal.GerarRegistroC176;
            escrituracao.BlocoB = parametrosSpedFiscal.BlocoB;
            escrituracao.Usuario = parametrosSpedFiscal.Usuario;
            escrituracao.Diretorio = parametrosSpedFiscal.Diretorio;
            escrituracao.Registro1250 = parametrosSpedFiscal.Registro1250;
            escrituracao.GerarRegistroC177 = parametrosSpedFiscal.GerarRegistroC177;
            escrituracao.GerarRegistrosGIAF = parametrosSpedFiscal.GerarRegistrosGIAF;
            escrituracao.GerarRegistroC170 = parametrosSpedFiscal.GerarRegistroC170;
            escrituracao.GerarRegistroC180C185 = parametrosSpedFiscal.GerarRegistroC180C185;
            escrituracao.BlocoBDecretoDF = parametrosSpedFiscal.BlocoBDecretoDF;
            escrituracao.BlocoKDecretoMG = parametrosSpedFiscal.BlocoKDecretoMG;
            escrituracao.GerarRegistro0221 = parametrosSpedFiscal.GerarRegistro0221;
            escrituracao.IndicadorLeiauteRegistroK010 = parametrosSpedFiscal.IndicadorLeiauteRegistroK010;
            escrituracao.ChaveAutenticacaoConvernio115 = parametrosSpedFiscal.ChaveAutenticacaoConvernio115;
            escrituracao.ConsiderarDocumentosInutilizadosPorFaixa = parametrosSpedFiscal.ConsiderarDocumentosInutilizadosPorFaixa;
            escrituracao.StateRecord = eState.Add;

            escrituracao.Add();
        }

        public void RemoverEscritucao(SpedFiscalSetting escrituracao)
        {
            escrituracao.Remove();
        }

        /// <summary>
        /// Creates the file first and returns what CreateFile returns; if generation throws, the
        /// record is never updated. The record is then reloaded by its key, so the update writes
        /// the stored values plus the logged-in user, the target path and the current local time.
        /// </summary>
        public string GerarArquivoSped(SpedFiscalSetting escrituracao, string caminhoDoArquivo, string usuarioLogado)
        {
            var arquivo = GerarArquivoViaCodigo(escrituracao, caminhoDoArquivo);

            escrituracao.GetByKey();
            escrituracao.Usuario = usuarioLogado;
            escrituracao.Diretorio = caminhoDoArquivo;
            escrituracao.DataArquivo = DateTime.Now;
            escrituracao.Update();
            return arquivo;
        }

        /// <summary>
        /// Looks up the record's entity and identifies the file by its CNPJ. When the CNPJ is null
        /// or empty, as for an entity with only a CPF, the CPF is used instead.
        /// </summary>
        private string GerarArquivoViaCodigo(SpedFiscalSetting escrituracao, string caminhoDoArquivo)
        {
            Entidade entidade = DBTaxOne.GetByKey<Entidade>(escrituracao.EntidadeId, "Entidade");
            return new SpedFiscalArquivo(ObterParametros(escrituracao))
                .CreateFile(caminhoDoArquivo, 
                                (!string.IsNullOrEmpty(entidade.CNPJ)) ? entidade.CNPJ : entidade.CPF);
        }

        /// <summary>
        /// Copies the record into a FiscalStore: EntidadeId, the period, the finality and profile
        /// enums, the inventory id, and the block and register flags, some renamed
        /// (GerarRegistroC113 becomes RegistroC113). It also passes the record itself. All sixteen
        /// constructor arguments are null.
        /// </summary>
        private FiscalStore ObterParametros(SpedFiscalSetting speFiscalSetting)
        {
            return new FiscalStore(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null)
            {
                EntidadeId = speFiscalSetting.EntidadeId,
                DataInicio = speFiscalSetting.DataInicial,
                DataFinal = speFiscalSetting.DataFinal,
                Finalidade = speFiscalSetting.FinalidadeArquivoEnum,
                PerfilSpedFiscalEnum = speFiscalSetting.PerfilSpedFiscalEnum,
                BlocoH = speFiscalSetting.BlocoH,
                InventarioId = speFiscalSetting.InventarioFiscalId,
                BlocoG = speFiscalSetting.BlocoG,
                BlocoK = speFiscalSetting.BlocoK,
                Registro1100 = speFiscalSetting.Registro1100,
                Registro1200 = speFiscalSetting.Registro1200,
                Registro1250 = speFiscalSetting.Registro1250,
                Registro1300 = speFiscalSetting.Registro1300,
                Registro1390 = speFiscalSetting.Registro1390,
                Registro1400 = speFiscalSetting.Registro1400,
                Registro1500 = speFiscalSetting.Registro1500,
                Registro1600 = speFiscalSetting.Registro1600,
                Registro1700 = speFiscalSetting.Registro1700,
                Registro1800 = speFiscalSetting.Registro1800,
                RegistroC113 = speFiscalSetting.GerarRegistroC113,
                RegistroC176 = speFiscalSetting.GerarRegistroC176,
                RegistroC177 = speFiscalSetting.GerarRegistroC177,
                GerarRegistrosGIAF = speFiscalSetting.GerarRegistrosGIAF,
                BlocoB = speFiscalSetting.BlocoB,
                RegistroC180C185 = speFiscalSetting.GerarRegistroC180C185,
                GerarRegistro173 = speFiscalSetting.GerarRegistro173,
                ChaveAutenticacaoConvenio115 = speFiscalSetting.ChaveAutenticacaoConvernio115,
                ConsiderarDocumentosInutilizadosPorFaixa = speFiscalSetting.ConsiderarDocumentosInutilizadosPorFaixa,
                SpedFiscalSetting = speFiscalSetting,
                GerarRegistro0221 = speFiscalSetting.GerarRegistro0221,
                IndicadorLeiauteRegistroK010Enum = speFiscalSetting.IndicadorLeiauteRegistroK010Enum
            };
        }
    }
}
