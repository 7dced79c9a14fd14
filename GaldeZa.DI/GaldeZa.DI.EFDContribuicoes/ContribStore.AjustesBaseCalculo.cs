/*
 * Gathers the adjustment and supporting records the contributions store uses for the configured
 * period, establishments and PIS/COFINS setting. Manually created M211 and M611 adjustments are
 * queried from the database by establishment codes, document date between DataInicio and
 * DataFinal, and setting id. Manually created M215 and M615 items are taken from the first M200 or
 * M600 record already held in memory, so those records must be loaded before these calls. I300
 * records are flattened out of the I200 records, and 1050 records come from the PIS/COFINS
 * service. The ostensive entity of a partnership supplies the CNPJ when the nature indicator calls
 * for it.
 */
#region

using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Nota;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.ConfiguracoesAjustesContribuicaoPISCOFINS;
using GaldeZa.DI.PisCofins.Settings.Enumeradores;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.RateioProporcional;
using GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using GaldeZa.Tipos;

#endregion

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        #region Regisros I300
        /// <summary>
        /// Obter registros I300 que funcionarão apenas como um baú(Utilizado somente para executar os processos de verificação de ajustes manuais e Automáticos)
        /// </summary>
        /// <returns></returns>
        List<PisCofinsI300> ObterRegistroI300()
        {
            var registroI200 = ObterRegistrosI200();

            var registros = new List<PisCofinsI300>();

            // I200 records whose I300List is null are skipped, so an empty result only means no
            // I300 children were found.
            foreach (var reg in registroI200)
            {
                if (reg.I300List != null)
                {
                    registros.AddRange(reg.I300List);
                }
            }

            return registros;
        }
        #endregion

        #region Métodos internos para criar MM215 Rateio Proporcional
        void DefinirRegistrosMM215CriadosManualmente()
        {
            // Only the first M200 record is inspected; when none is loaded, the manual M215 list
            // is left unchanged.
            var ultimoRegM200 = M200Records.FirstOrDefault();

            if (ultimoRegM200 == null)
            {
                return;
            }

            // Flattens every M215 under every M210 of that record and keeps only items not flagged
            // GeradoAutomatico, so automatically generated items never count as manual
            // adjustments.
            var m215 = ultimoRegM200.M210List.SelectMany(c => c.M215List).Where(c => !c.GeradoAutomatico).ToList();

            // AddRange appends rather than replaces, so running this twice without clearing the
            // list yields each item twice.
            AjustesRegistroM215CriadosManualmente.AddRange(m215);
        }
        #endregion

        #region Métodos para Criar M211 - Ajustes na base de Calculo: valor da Receita Bruta do periodo
        void DefinirRegistrosM211CriadosManualmente()
        {
            var reg = DBGaldeZa.CreateObject<PisCofinsM211>();

            // The three conditions apply together: EntidadeId must be in
            // CodigoDosEstabelecimentos, DocDate must fall between DataInicio and DataFinal, and
            // the setting id must equal the current PisCofinsSetting.Id.
            var filtro = new TableQuery(reg, false);

            filtro.Where.Add(new QueryParam(reg.Collumns[PisCofinsM211.FieldsName.EntidadeId],
                                                                eCondition.IN, CodigoDosEstabelecimentos));
            filtro.Where.Add(new QueryParam(reg.Collumns[PisCofinsM211.FieldsName.DocDate],
                                                                DataInicio, DataFinal));
            filtro.Where.Add(new QueryParam(reg.Collumns[PisCofinsM211.FieldsName.PisCofinsSettingId],
                                                                eCondition.EqualTo, PisCofinsSetting.Id));

            // Query results are appended to the manual M211 list, not assigned to it.
            AjustesRegistroM211CriadosManualmente.AddRange(reg.FillCollection<PisCofinsM211>(filtro, null).ToList());
        }
        #endregion

        #region Métodos para Criar M611 - Ajustes na base de Calculo: valor da Receita Bruta do periodo
        void DefinirRegistrosM611CriadosManualmente()
        {
            var reg = DBGaldeZa.CreateObject<PisCofinsM611>();

            // Same filter as the M211 loader, applied to the M611 columns and appended to the M611
            // list.
            var filtro = new TableQuery(reg, false);

            filtro.Where.Add(new QueryParam(reg.Collumns[PisCofinsM611.FieldsName.EntidadeId],
                                                                eCondition.IN, CodigoDosEstabelecimentos));
            filtro.Where.Add(new QueryParam(reg.Collumns[PisCofinsM611.FieldsName.DocDate],
                                                                DataInicio, DataFinal));
            filtro.Where.Add(new QueryParam(reg.Collumns[PisCofinsM611.FieldsName.PisCofinsSettingId],
                                                                eCondition.EqualTo, PisCofinsSetting.Id));

            AjustesRegistroM611CriadosManualmente.AddRange(reg.FillCollection<PisCofinsM611>(filtro, null).ToList());
        }
        #endregion

        #region Métodos para Criar M615 - Rateio Proporcional
        void DefinirRegistrosMM615CriadosManualmente()
        {
            // Mirrors the M215 loader: only the first M600 record is read, and M615 items not
            // flagged GeradoAutomatico are kept.
            var ultimoRegM600 = M600Records.FirstOrDefault();

            if (ultimoRegM600 == null)
            {
                return;
            }

            var m615 = ultimoRegM600.M610List.SelectMany(c => c.M615List).Where(c => !c.GeradoAutomatico).ToList();

            AjustesRegistroM615CriadosManualmente.AddRange(m615);
        }
        #endregion

        #region Carregador, registros 1050
        void CarregadorRegistros1050()
        {
            // Replaces the whole Registros1050 collection instead of appending, and filters by the
            // single EntidadeId rather than the establishment code list.
            Registros1050 = PisCofinsServico.ObterRegistros1050Por(DataInicio, DataFinal, EntidadeId, PisCofinsSetting.Id, false);
        }
        #endregion

        /// <summary>
        /// Obter Entidade Ostensiva, em alguns casos as informações são preenchidas no bloco 0000 em em outros os registros 0145 e 0150
        /// </summary>
        public GaldeZa.DI.Entidades.Entidade ObterEntidadeOstensiva()
        {
            // When the nature is not a partnership in participation account, this newly created
            // entity is returned without being loaded.
            var entidade = DBGaldeZa.CreateObject<GaldeZa.DI.Entidades.Entidade>();

            if (IndicadorNatureza == NaturezaPisCofinsEnum.SociedadeEmContaDeParticipacao)
            {
                //Entidade Ostensiva
                var listaItens = DBGaldeZa.GetAll<SociedadeEmContaDeParticipacao>(new KeyValuePair<string, object>(SociedadeEmContaDeParticipacao.FieldsName.Entidade, _entidade.ID));

                // Takes the ostensive entity id from the first matching partnership row; with no
                // rows, FirstOrDefault yields the default id, which GetByKey then uses.
                entidade.ID = listaItens.Select(c => c.EntidadeOstensiva).FirstOrDefault();

                entidade.GetByKey();
            }

            return entidade;
        }

        /// <summary>
        /// Obter cnpj da entidade, esta regra é baseada no tipo de natureza do registro 0000, versão 17
        /// </summary>
        public string ObterCnpjDaEntidade(string cnpj)
        {
            var cnpjEntidade = "";

            // Compares the stored integer indicator of _entidade with the SCP enum converted to
            // int. For an SCP, the ostensive entity's CNPJ replaces the argument; otherwise the
            // argument is used. Either way, RemoverFormatacao strips its formatting.
            if (_entidade.IndicadorNatureza == PisCofins.Settings.Enumeradores.IndicadorDeNaturezaDoPisCofins.SociedadeEmContaDeParticipaçãoScp.To<int>())
            {
                cnpjEntidade = ObterEntidadeOstensiva().CNPJ.RemoverFormatacao();
            }
            else
            {
                cnpjEntidade = cnpj.RemoverFormatacao();
            }

            return cnpjEntidade;
        }
    }
}
