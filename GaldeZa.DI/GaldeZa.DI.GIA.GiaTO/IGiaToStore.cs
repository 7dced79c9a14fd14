/*
 * Contract for the TO GIA input store. It holds entity and establishments, period, reference date
 * and a TARE due date, movements, accountant and responsible party. It also holds the ICMS summary
 * and details, ICMS-ST summaries, three adjustment lists, TO apuração rows, opening and closing
 * inventories, type enums and flags. LoadMovimento has no parameters or result, so its data goes
 * through these members.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Contabilidade;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.GIA.GiaTO
{
    public interface IGiaToStore
    {
        int EntidadeId { get; set; }
        #region Parametros
        List<Estabelecimento> Estabelecimentos { get; set; }
        Entidade Entidade { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        DateTime DataReferencia { get; set; }

        DateTime DataVencimentoTare { get; set; }
        List<Movimento> Movimentos { get; set; }
        Contabilista Contabilista { get; set; }
        Responsavel Responsavel { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }        

        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }

        List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        List<AjusteApuracao> AjusteApuracao { get; set; }
        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }

        List<ApuracaoGiaTo> ApuracaoGiaTocantins { get; set; }

        List<InventarioFiscalItem> InventarioItensInicial { get; set; }
        List<InventarioFiscalItem> InventarioFiscalItemsFinal { get; set; }
        /// <summary>
        /// These properties share the names of their enum types, which C# allows. The enums' 0
        /// members, Fiscal, Unico and Normal, are what unset properties read as.
        /// </summary>
        TipoEscrituracaoGiaToEnum TipoEscrituracaoGiaToEnum { get; set; }
        TipoEstabelecimentoGiaToEnum TipoEstabelecimentoGiaToEnum { get; set; }
        TipoGiaToEnum TipoGiaToEnum { get; set; }
        int InventarioId { get; set; }
        string NumeroTare { get; set; }
        bool MudancaDomicilio { get; set; }
        /// <summary>
        /// Retification is a bool here, not a GIA-type enum member as in the other stores.
        /// </summary>
        bool Retificadora { get; set; }
        bool PortadorTare { get; set; }
        bool UsuarioEcf { get; set; }
        bool GerarSegmentoM { get; set; }
        string CnaeComercioVarejistaCombustivel { get; set; }

        void LoadMovimento();

        #endregion Parametros

    }
}
