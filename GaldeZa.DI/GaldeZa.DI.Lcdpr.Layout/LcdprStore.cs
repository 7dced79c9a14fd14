/*
 * Holds the parameters and loaded data for one LCDPR file, and record writers read from it. Load
 * first checks the dates, then reads the period header by LcdprId. It then reads each record list
 * filtered by that header's ID. The header has to load first because every later loader reads
 * LcdprRegistro0000.ID. QuantidadeRegistros is a mutable counter shared with the record writers,
 * and Load does not reset it.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Lcdpr.Settings;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.Lcdpr.Layout
{
    public class LcdprStore : ILcdprStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IItemRepository _itemRepository;
        /// <summary>
        /// Each of these private lists is replaced whole by its matching Load method.
        /// </summary>
        private List<LcdprRegistro0010> lcdprRegistro0010;
        private List<LcdprRegistro0030> lcdprRegistro0030;
        private List<LcdprRegistro0040> lcdprRegistro0040;
        private List<LcdprRegistro0045> lcdprRegistro0045;
        private List<LcdprRegistro0050> lcdprRegistro0050;
        /// <summary>
        /// RegistroQ100 reads LcdprRegistro0000.lcdprRegistroQ100 and does not read this list.
        /// </summary>
        private List<LcdprRegistroQ100> lcdprRegistroQ100;
        private List<LcdprRegistroQ200> lcdprRegistroQ200;
        private List<LcdprRegistro9999> lcdprRegistro9999;
        private ILog _log = LogFactory.GetLog<LcdprStore>();
        /// <summary>
        /// Both repositories are optional; when null is passed, a new default implementation is
        /// created.
        /// </summary>
        public LcdprStore(IEstabelecimentoRepository estabelecimentoRepositorio = null, IItemRepository itemRepository = null)
        {
            _itemRepository = itemRepository ?? new ItemRepository();
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
        }

        public string Layout { get; set; }
        public int EntidadeId { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public int RessarcimentoCat42Id { get; set; }
        public bool GerarParticipanteEntidade { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public int LcdprId { get; set; }
        public LcdprRegistro0000 LcdprRegistro0000 { get; set; }
        /// <summary>
        /// Record writers such as RegistroQ100 add one to this for each line they write.
        /// </summary>
        public int QuantidadeRegistros { get; set; }

        public void Load()
        {

            // The dates are checked for EntidadeId before any data is read.
            Entidades.ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
            LoadLcdprRegistro0000();
            LoadLcdprRegistro0010();
            LoadLcdprRegistro0030();
            LoadLcdprRegistro0040();
            LoadLcdprRegistro0045();
            LoadLcdprRegistro0050();
            LoadLcdprRegistroQ100();
            LoadLcdprRegistroQ200();
            LoadLcdprRegistro9999();
        }

        private void LoadLcdprRegistro0000()
        {
            // The second argument is a label for the lookup. Every loader after this one
            // dereferences LcdprRegistro0000, so it has to be set first.
            LcdprRegistro0000 = DBTaxOne.GetByKey<LcdprRegistro0000>(LcdprId, "Período da Lcdpr");
        }
        /// <summary>
        /// These loaders are public and can be called one at a time, but only after
        /// LcdprRegistro0000 is set. Each call replaces its list with a fresh read.
        /// </summary>
        public void LoadLcdprRegistro0010()
        {
            lcdprRegistro0010 =  DBTaxOne.GetAll<LcdprRegistro0010>(
                new KeyValuePair<string, object>(LcdprRegistro0010.FieldsName.LcprPeriodoId, LcdprRegistro0000.ID));

        }

        public void LoadLcdprRegistro0030()
        {
            lcdprRegistro0030 = DBTaxOne.GetAll<LcdprRegistro0030>(
                new KeyValuePair<string, object>(LcdprRegistro0030.FieldsName.LcprPeriodoId, LcdprRegistro0000.ID));
        }

        public void LoadLcdprRegistro0040()
        {
            lcdprRegistro0040 = DBTaxOne.GetAll<LcdprRegistro0040>(
                new KeyValuePair<string, object>(LcdprRegistro0040.FieldsName.LcprPeriodoId, LcdprRegistro0000.ID));
        }

        public void LoadLcdprRegistro0045()
        {
            lcdprRegistro0045 = DBTaxOne.GetAll<LcdprRegistro0045>(
                new KeyValuePair<string, object>(LcdprRegistro0045.FieldsName.LcprPeriodoId, LcdprRegistro0000.ID));
        }

        public void LoadLcdprRegistro0050()
        {
            lcdprRegistro0050 = DBTaxOne.GetAll<LcdprRegistro0050>(
                new KeyValuePair<string, object>(LcdprRegistro0050.FieldsName.LcprPeriodoId, LcdprRegistro0000.ID));
        }

        public void LoadLcdprRegistroQ100()
        {
            lcdprRegistroQ100 = DBTaxOne.GetAll<LcdprRegistroQ100>(
                new KeyValuePair<string, object>(LcdprRegistroQ100.FieldsName.LcprPeriodoId, LcdprRegistro0000.ID));
        }

        public void LoadLcdprRegistroQ200()
        {
            lcdprRegistroQ200 = DBTaxOne.GetAll<LcdprRegistroQ200>(
                new KeyValuePair<string, object>(LcdprRegistroQ200.FieldsName.LcprPeriodoId, LcdprRegistro0000.ID));
        }

        /// <summary>
        /// This is the last call in Load, which means it runs after the Q lists are loaded.
        /// </summary>
        public void LoadLcdprRegistro9999()
        {
            lcdprRegistro9999 = DBTaxOne.GetAll<LcdprRegistro9999>(
                new KeyValuePair<string, object>(LcdprRegistro9999.FieldsName.LcprPeriodoId, LcdprRegistro0000.ID));
        }

        /// <summary>
        /// Looks up the establishment by EntidadeId and throws when the repository returns null.
        /// </summary>
        private void LoadEstabelecimentos()
        {
            if (Estabelecimento == null) Estabelecimento = new Estabelecimento();
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
            if (Estabelecimento == null) throw new Exception("Não foi encontrado nenhum establecimento");
        }
    }
}
