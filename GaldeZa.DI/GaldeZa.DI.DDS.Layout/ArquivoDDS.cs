/*
 * Builds the DDS output file: CreateFile loads the IDdsStore, adds a BlocoDds over it, sets
 * extension DS and names the file from the municipal registration, a month abbreviation and the
 * year.
 */
using System;
using System.Globalization;
using GaldeZa.DI.DDS.Registros;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DDS.Layout
{
    public class DdsArquivo : Arquivo
    {
        private readonly IDdsStore _ddsStore;

        public DdsArquivo(IDdsStore ddsStore ) : base( "", false )
        {
            if (ddsStore == null)
            {
                throw new ArgumentNullException("ddsStore", "Parametro não pode ser nulo");
            }

            _ddsStore = ddsStore;
        }

        public override string CreateFile( string pPath, string cnpjOrCpf )
        {
            // Load runs first because both the BlocoDds and the file name below read DdsRegistroA
            // and Competencia from the store.
            _ddsStore.Load();
            AddBloco( new BlocoDds( _ddsStore ) );

            Ext = "DS";
            var cnpjOrCpf2 = _ddsStore.DdsRegistroA.InscricaoMunicipal.NoSimbols() + AbbreviatedMonthName(_ddsStore.Competencia) + $"{_ddsStore.Competencia.Year}";
            return base.CreateFile(pPath, cnpjOrCpf2);
        }

        private string AbbreviatedMonthName(DateTime data)
        {
            var mypci = CultureInfo.CreateSpecificCulture("en-US");
            var dtmfi = mypci.DateTimeFormat;
            dtmfi.AbbreviatedMonthNames = new[] { "jan", "fev", "mar", "abr", "mai", "jun", "jul", "ago", "set", "out", "nov", "dez", "" };
            dtmfi.AbbreviatedMonthGenitiveNames = dtmfi.AbbreviatedMonthNames;
            // Adding GetMonthsInYear months (twelve in the Gregorian calendar) keeps the month
            // unchanged, and "MMM" picks from the custom array, so a March competence gives "mar".
            return data.AddMonths(dtmfi.Calendar.GetMonthsInYear(data.Year)).ToString("MMM", dtmfi);
        }
    }
}
