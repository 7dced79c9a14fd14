/*
 * Service for managing GIA-ST settings records and producing the GIA-ST file. It adds and removes
 * settings by setting the record state before the persistence call, and finds settings for a group
 * of entities and one period. It also copies a setting into a GiaStStore, which ArquivoGiaSt uses
 * to write the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaSt;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaST
{
    public class GiaSTServico
    {
        /// <summary>
        /// The entity id and the New state are set before Add, so the record is saved under the
        /// given entity.
        /// </summary>
        public void AdicionarNovaEscrituracaoGIAST(GiaStSetting parametroGIAST, Entidade entidade)
        {
            parametroGIAST.EntidadeId = entidade.ID;

            parametroGIAST.StateRecord = Obberel.DI.eState.New;

            parametroGIAST.Add();
        }

        /// <summary>
        /// The state is marked Remove before Remove is called.
        /// </summary>
        public void RemoverEscrituracaoGIAST(GiaStSetting parametroGIAST)
        {
            parametroGIAST.StateRecord = Obberel.DI.eState.Remove;

            parametroGIAST.Remove();
        }

        /// <summary>
        /// Entity ids go into a single IN clause. DataInicial and DataFinal are each matched
        /// against one value, so only settings with those exact period bounds are targeted.
        /// </summary>
        public List<GiaStSetting> ObterEscrituracaoPorData(List<Entidade> entidades, DateTime dataInicio, DateTime dataFim)
        {
            var entidadesArray = entidades.Select(c => c.ID).ToArray();

            var declaracao = DBTaxOne.CreateObject<GiaStSetting>();

            var tq = new Obberel.DI.TableQuery(declaracao);
            tq.Where.Add(new Obberel.DI.QueryParam(declaracao.Collumns[GiaStSetting.FieldsName.EntidadeId], Obberel.DI.eCondition.In, entidadesArray));
            tq.Where.Add(new Obberel.DI.QueryParam(declaracao.Collumns[GiaStSetting.FieldsName.DataInicial], dataInicio));
            tq.Where.Add(new Obberel.DI.QueryParam(declaracao.Collumns[GiaStSetting.FieldsName.DataFinal], dataFim));

            return declaracao.FillCollection<GiaStSetting>(tq).ToList();
        }

        /// <summary>
        /// Copies the setting's values into a new GiaStStore, mapping TipoGiaEnumSt onto
        /// TipoGiaStId.
        /// </summary>
        public GiaStStore ObterParametroGiaSt(GiaStSetting giaStSetting)
        {
            return new GiaStStore()
            {
                EntidadeId = giaStSetting.EntidadeId,
                DataInicial = giaStSetting.DataInicial,
                DataFinal = giaStSetting.DataFinal,
                DataReferencia = giaStSetting.DataReferencia,
                TipoGiaStId = giaStSetting.TipoGiaEnumSt,
                DistribuidoraCombustiveis = giaStSetting.DistribuidoraCombustiveis,
                RealizouTransferenciaOutraUf = giaStSetting.RealizouTransferenciaOutraUf,
                PagamentosAntecipados = giaStSetting.PagamentosAntecipados,
                NaoGeraRegistroA0ParaUFSemIE = giaStSetting.NaoGeraRegistroA0ParaUFSemIE
            };
        }

        public string GerarArquivoGIAST(Entidade entidade, GiaStSetting escrituracao, string caminhoDoArquivo)
        {
            // The file is identified by the entity's CNPJ, falling back to CPF only when CNPJ is
            // null. The method returns whatever CreateFile returns.
            return new ArquivoGiaSt(ObterParametroGiaSt(escrituracao)).CreateFile(caminhoDoArquivo, entidade.CNPJ ?? entidade.CPF);
        }
    }
}
