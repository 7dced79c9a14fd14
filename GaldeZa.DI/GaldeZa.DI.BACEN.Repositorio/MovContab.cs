/*
 * Plain data holder for one account's debit and credit amounts, with no behaviour of its own.
 */
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Enumeradores;
using Obberel.DI;
using TaxOne.Infra;

namespace GaldeZa.DI.BACEN.Repositorio
{
    public class MovContab
    {
        public string Account { get; set; }
        public decimal Debito { get; set; }
        public decimal Credito { get; set; }

    }
}
