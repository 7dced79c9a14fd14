/*
 * Assembles the GIA-MS file. The constructor rejects a null store and builds one block with five
 * records in a fixed order, giving each the same store through the AddRecord extension. CreateFile
 * first calls LoadMovimento on that store, sets Ext to "txt", and only then hands off to
 * base.CreateFile.
 */
using System;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class GiaArquivoMS : Arquivo
    {
        private readonly IStoreGiaMs _parametroGiaMs;

        public GiaArquivoMS(IStoreGiaMs parametro)
            : base("GiaMS", true)
        {
            if (parametro == null)
            {
                throw new ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            }
            _parametroGiaMs = parametro;
            AddRecords();
        }

        private void AddRecords()
        {
            // The list is created up front, so AddRecord does not replace it on the first call.
            var bloco = new Bloco { Registros = new System.Collections.Generic.List<IRegistro>() };

            // The records are held in the block in the order of these calls: header, entry/exit
            // operations, ICMS, ICMS ST, then employment.
            bloco.AddRecord(_parametroGiaMs, new CabecalhoGiaMS());
            bloco.AddRecord(_parametroGiaMs, new OperacoesEntradaSaida());
            bloco.AddRecord(_parametroGiaMs, new ApuracaoIcms());
            bloco.AddRecord(_parametroGiaMs, new ApuracaoICMSSubstituicaoTributaria());
            bloco.AddRecord(_parametroGiaMs, new GeracaoEmprego());

            this.AddBloco<Bloco>(bloco);
        }
        
        public override string CreateFile(string pPath, string cnpj)
        {
            // The store is loaded before base.CreateFile runs, so anything the base writes reads
            // data already loaded. Calling the base first would skip this step.
            _parametroGiaMs.LoadMovimento();
            Ext = "txt";
            return base.CreateFile(pPath, cnpj);
        }
    }

    public static class GiaExtentionsMS
    {
        /// <summary>
        /// If Registros is empty, it is replaced with a new list. The store is assigned to the
        /// record before the record is added, so every record added this way shares the same store
        /// instance.
        /// </summary>
        public static void AddRecord(this Bloco bloco, IStoreGiaMs storeGiaMs, IRegistroGiaMS registroGiaMs)
        {
            if (bloco.Registros.IsEmpty())
            {
                bloco.Registros = new System.Collections.Generic.List<IRegistro>();
            }
            registroGiaMs.ParametroGiaMs = storeGiaMs;
            bloco.Registros.Add(registroGiaMs);
        }
    }
}
