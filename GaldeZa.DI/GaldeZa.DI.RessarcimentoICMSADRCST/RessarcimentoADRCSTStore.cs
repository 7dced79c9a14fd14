/*
 * Gathers the data needed to produce an ICMS ADRC-ST reimbursement output for one entity and
 * period. The caller fills the parameter properties, above all EntidadeId, DataInicio, DataFinal
 * and RessarcimentoIcmsADRCST, and then calls Load. Load validates the period, sets the layout
 * version, reads the establishment, ensures a participant list and keeps only the items that have
 * outgoing records. The per-item total lists are shared state: values are accumulated with
 * AdicionarValorCampoItem and read back with ObterValorCampo.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST.Registros_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    public class RessarcimentoADRCSTStore : IRessarcimentoADRCSTStore
    {
        #region Variáveis

        #region Repositórios

        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly PisCofins.IItemRepository _itemRepository;
        private ILog _log = LogFactory.GetLog<RessarcimentoADRCSTStore>();

        #endregion

        #region RessarcimentoADRCST

        /// <summary>
        /// Holds per-item totals for one output field, keyed by CodigoItem. AdicionarValorCampoItem
        /// keeps at most one entry per code in this list.
        /// </summary>
        public List<TotalCampoPorItem> ValorCampoD04 { get; set; } = new List<TotalCampoPorItem>();
        public List<TotalCampoPorItem> ValorCampoD06 { get; set; } = new List<TotalCampoPorItem>();
        public List<TotalCampoPorItem> TotalCampoF07 { get; set; } = new List<TotalCampoPorItem>();
        public List<TotalCampoPorItem> TotalCampoF08 { get; set; } = new List<TotalCampoPorItem>();
        public List<TotalCampoPorItem> TotalCampoH06 { get; set; } = new List<TotalCampoPorItem>();
        public List<TotalCampoPorItem> TotalCampoJ05 { get; set; } = new List<TotalCampoPorItem>();
        public List<TotalCampoPorItem> TotalCampoL04 { get; set; } = new List<TotalCampoPorItem>();
        public ParametrosItemRessarcimentoADRC ParametrosItemRessarcimentoADRC { get; set; } = new ParametrosItemRessarcimentoADRC();

        #endregion

        #region Documento

        #endregion

        #endregion

        #region Propriedades

        #region Parametro

        public int EntidadeId { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public int RessarcimentoADRCSTId { get; set; }
        public RessarcimentoICMSADRCSTFinalidadeEnum Finalidade { get; set; }
        public bool GerarParticipanteEntidade { get; set; }
        public VersaoLayoutADRCSTEnum VersaoLayoutADRCSTEnum { get; set; }
        public List<Item> Itens { get; set; }
        public List<Participante> Participantes { get; set; }
        public Sped.Models.Estabelecimento Estabelecimento { get; set; }
        public RessarcimentoIcmsADRCST RessarcimentoIcmsADRCST { get; set; }
        public string DefCodBarReg1000 { get; set; }

        #endregion

        #region Documento

        #endregion
        #endregion

        #region Construtor

        /// <summary>
        /// Both repositories are optional, so tests can pass substitutes. When either one is null,
        /// the concrete repository is created instead.
        /// </summary>
        public RessarcimentoADRCSTStore(IEstabelecimentoRepository estabelecimentoRepositorio = null, PisCofins.IItemRepository itemRepository = null)
        {
            _itemRepository = itemRepository ?? new ItemRepository();
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
        }


        #endregion

        #region Métodos

        /// <summary>
        /// The order of these calls matters. Date validation runs before anything is read, and
        /// LoadItems needs the Estabelecimento that LoadEstabelecimentos has already loaded.
        /// </summary>
        public void Load()
        {
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
            LoadLayout();
            LoadEstabelecimentos();
            LoadDocumentosFiscais();
            LoadParticipantes();
            LoadItems();
        }

        private void LoadDocumentosFiscais()
        {
        }

        private void LoadLayout()
        {
            this.VersaoLayoutADRCSTEnum = GetCodigoVersao();
        }

        /// <summary>
        /// Writes the chosen version to the property and also returns it, so the assignment in
        /// LoadLayout stores that same value.
        /// </summary>
        private VersaoLayoutADRCSTEnum GetCodigoVersao()
        {
            var dataver = DataInicio; ;
            this.VersaoLayoutADRCSTEnum = VersaoLayoutADRCSTEnum.Layout_1_1_0;
            if (dataver < new DateTime(2018, 09, 01))
            {
                this.VersaoLayoutADRCSTEnum = VersaoLayoutADRCSTEnum.Layout_1_1_0;
            }
            return this.VersaoLayoutADRCSTEnum;
        }

        private void LoadParticipantes()
        {
            // A list the caller has already supplied is kept as it is. Only a missing list is
            // replaced with an empty one.
            if (Participantes == null)
            {
                Participantes = new List<Participante>();
            }
        }

        private void LoadItems()
        {
            // Uses Estabelecimento.Codigo, so the establishment must be loaded first.
            // RessarcimentoIcmsADRCST must also be set by the caller before Load is called.
            var itens = _itemRepository.GetAll(Estabelecimento.Codigo);
            string[] itensComSaida = this.RessarcimentoIcmsADRCST.RessarcimentoSaidas.Select(c => c.Item).ToArray();
            // Keeps only the items whose Codigo appears among the Item codes of the outgoing
            // records. For example, if the outgoing records use A and B and the repository returns
            // A and C, then Itens ends up as [A].
            Itens = itens.Where(c=>itensComSaida.Contains(c.Codigo)).ToList();
        }

        private void LoadEstabelecimentos()
        {
            if (Estabelecimento == null)
            {
                Estabelecimento = new Sped.Models.Estabelecimento();
            }
            // The establishment is looked up by EntidadeId. If the repository returns null, the
            // next line throws.
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
            if (Estabelecimento == null)
                throw new Exception("Não foi encontrado nenhum estabelecimento");

            // Each identifier field is rewritten through NoSimbols before it is used.
            Estabelecimento.Cnpj = Estabelecimento.Cnpj.NoSimbols();
            Estabelecimento.IE = Estabelecimento.IE.NoSimbols();
            Estabelecimento.IM = Estabelecimento.IM.NoSimbols();
            Estabelecimento.Cpf = Estabelecimento.Cpf.NoSimbols();
        }

        /// <summary>
        /// Reads the first entry with a matching code and rounds it to 2 decimals with Math.Round's
        /// default to-even rule. For example, 10.125 becomes 10.12. If no entry matches, the result
        /// is zero.
        /// </summary>
        public decimal ObterValorCampo(List<TotalCampoPorItem> totalCampoPorItems, string codigoItem)
        {
            var totalitemNoD04 = totalCampoPorItems.Where(c => c.CodigoItem == codigoItem).FirstOrDefault();
            if (totalitemNoD04 == null)
            {
                return decimal.Zero;
            }
            else
            {
                return Math.Round(totalitemNoD04.TotalCampo,2);
            }
        }

        /// <summary>
        /// The first value for a code is stored by reference. Later values for that code are added
        /// into that same object, so the caller's first object keeps changing. For example, adding
        /// A with 5 and then A with 3 leaves a single entry for A with a total of 8.
        /// </summary>
        public void AdicionarValorCampoItem(List<TotalCampoPorItem> totalCampoPorItems, TotalCampoPorItem totalCampoItem)
        {
            var itemD04 = totalCampoPorItems.Where(c => c.CodigoItem == totalCampoItem.CodigoItem).FirstOrDefault();
            if (itemD04 == null)
            {
                totalCampoPorItems.Add(totalCampoItem);
            }
            else
            {
                itemD04.TotalCampo += totalCampoItem.TotalCampo;
            }
        }


        #endregion
    }
}
