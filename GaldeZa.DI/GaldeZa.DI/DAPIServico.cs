/*
 * Manages DAPI setting records for entities and turns one of them into a declaration file. To add
 * or remove a record, the code first sets a state flag on the DapiSetting and then calls that
 * object's own Add or Remove. The lookup builds a TableQuery filtered on a set of entity IDs and
 * on the two date columns. To generate a file, the code first copies the setting's fields into a
 * DapiStore and then hands that store to ArquivoDapi together with the entity's tax number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI
{
    public class DAPIServico
    {
        /// <summary>
        /// Links the setting to the entity and marks it as awaiting approval; both assignments come
        /// before Add so that Add sees them.
        /// </summary>
        public void AdicionarNovaEscrituracao(DapiSetting _configuracaoDAPI, Entidade entidade)
        {
            _configuracaoDAPI.EntidadeId = entidade.ID;
            _configuracaoDAPI.StateRecord = eState.AwaitsApproval;
            _configuracaoDAPI.Add();
        }

        public void RemoverEscrituraDAPIMG(DapiSetting _configuracaoDAPI)
        {
            // The state is set before Remove, so Remove acts on a record already flagged for
            // deletion.
            _configuracaoDAPI.StateRecord = eState.AwaitsDelete;
            _configuracaoDAPI.Remove();
        }

        public List<DapiSetting> ObterEscrituracaoPorData(List<Entidade> entidades, DateTime dataInicio, DateTime dataFim)
        {
            // A null list makes Select throw ArgumentNullException; the resulting IDs feed the In
            // filter below.
            int[] _entidades = entidades.Select(x => x.ID).ToArray();

            var _configuracaoDapi = DBTaxOne.CreateObject<DapiSetting>();
            var _sqlComando = new TableQuery(_configuracaoDapi);

            _sqlComando.Where.Add(new QueryParam(_configuracaoDapi.Collumns[DapiSetting.FieldsName.EntidadeId], eCondition.In, _entidades));
            // The date filters use the two-argument QueryParam with no explicit condition, applied
            // to the start and end columns.
            _sqlComando.Where.Add(new QueryParam(_configuracaoDapi.Collumns[DapiSetting.FieldsName.DataInicial], dataInicio));
            _sqlComando.Where.Add(new QueryParam(_configuracaoDapi.Collumns[DapiSetting.FieldsName.DataFinal], dataFim));

            return _configuracaoDapi.FillCollection<DapiSetting>(_sqlComando).ToList();
        }
        #region Gerar arquivo

        public string GerarArquivoDAPIMG(Entidade entidade, DapiSetting _configuracaoDAPI, string caminhoDoArquivo)
        {
            var _parametros = ObterParametrosDAPIMG(_configuracaoDAPI);
            var _arquivo = new ArquivoDapi(_parametros);

            // CPF is used only when CNPJ is null; an empty CNPJ string is still passed as it is.
            return _arquivo.CreateFile(caminhoDoArquivo, entidade.CNPJ ?? entidade.CPF);
        }

        public DapiStore ObterParametrosDAPIMG(DapiSetting _configuracaoDAPI)
        {
            // The constructor receives three nulls, and every value comes from the initializer;
            // the regime cast does not check the integer, so an id that matches no member yields
            // an unnamed enum value.
            DapiStore _parametros = new DapiStore(null, null, null)
            {
                EntidadeId = _configuracaoDAPI.EntidadeId,
                DataInicio = _configuracaoDAPI.DataInicial,
                DataFinal = _configuracaoDAPI.DataFinal,
                RegimeDeRecolhimetoEnum = (RegimeRecolhimetoEnum)_configuracaoDAPI.RegimeRecolhimetoId,
                QuantidadeFuncionarios = _configuracaoDAPI.QuantidadeFuncionarios,
                ValorFolhaPagamento = _configuracaoDAPI.FolhaPagamento,
                EnergiaEletrica = _configuracaoDAPI.EnergiaEletrica,
                Fundese = _configuracaoDAPI.Fundese,
                RegimeEspecialFiscal = _configuracaoDAPI.RegimeEspecialFiscal,
                SubstituiDeclaracaoEntregue = _configuracaoDAPI.SubstituiDeclaracaoEntregue,
                ProdutorRural = _configuracaoDAPI.ProdutorRural,
                EscrituraCentralizada = _configuracaoDAPI.EscrituraCentralizada,
                DapiSemMovimento = _configuracaoDAPI.DapiSemMovimento,
                MovimentacaoCafe = _configuracaoDAPI.MovimentacaoCafe,
                TermoAceite = _configuracaoDAPI.TermoAceite,
            };

            return _parametros;
        }

        #endregion
    }
}
