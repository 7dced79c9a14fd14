using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIF.Campos;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class SegmentoI : RegistroDifTo, GaldeZa.DI.GIA.GiaSP.IRegistroMovimentoGia
    {
        private static readonly EstadoDifToRepositorio EstadoDifRepositorio = new EstadoDifToRepositorio();
        private readonly IDifToStore _difToStore;
        private readonly AlphaDifTo _inscricaoEstadual = new AlphaDifTo("IscricaoEstadual", 9);
        private readonly NumericoPeriodoDifTo _peridoReferencia = new NumericoPeriodoDifTo("MesEAno", false, "yyyy");
        private readonly AlphaDifTo _inscricaoEstadualOrigem = new AlphaDifTo("IscricaoEstadualOrigem", 9);
        private readonly AlphaDifTo _tipoDomicilioFiscal = new AlphaDifTo("TipoDomicilioFiscal", 1);
        private readonly NumericoDifTo _codIbgeMunicipio = new NumericoDifTo("CodigoIBGEMunicipio", 7, true, true, 0);
        private readonly NumericoDifTo _numeroNota = new NumericoDifTo("NumeroNota", 7, true, true, 0);
        private readonly NumericoDifTo _valorDaNota = new NumericoDifTo("ValorDaNota", 14, true, true, 2);

        public SegmentoI(IDifToStore difToStore) : base("I")
        {
            _difToStore = difToStore;

            AddFields();
        }

        private void AddFields()
        {
            // Fields are handed to the base record in this sequence, which is independent of the
            // order values are assigned in Append.
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_inscricaoEstadualOrigem);
            AddField(_tipoDomicilioFiscal);
            AddField(_codIbgeMunicipio);
            AddField(_numeroNota);
            AddField(_valorDaNota);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            Entidade entidade = _difToStore.Entidade;
            Estabelecimento estabelecimento = _difToStore.Estabelecimento;
            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A"; //Normal/ativo
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();

            // The grouping includes the municipality code, although no field writes it per line.
            // So one registration and serial seen in two municipalities yields two lines with the
            // same registration and number.
            var lisIesDestino = movimentos.SomenteEntradas().SomenteEntradasInternas()
                .SomenteComInscricaoEstadual()
                .Where(c => c.Estado == _difToStore.Entidade.UF && c.ValorIcsmIsentas > 0)
                .GroupBy(c => new
                {
                    c.InscrEstadual,
                    c.Serial,
                    c.CodigoIbgeMunicipio
                });

            foreach (var ieDestino in lisIesDestino)
            {
                _inscricaoEstadualOrigem.Value = ieDestino.Key.InscrEstadual.NoSimbols();

                // For example, two movements sharing registration, serial 1234 and municipality,
                // worth 300.00 and 200.00, give one line with number 1234 and value 500.00.
                _valorDaNota.Value = ieDestino.Sum(c => c.ValorContabil);

                // The Serial from the group key fills the seven-position numeric note field.
                _numeroNota.Value = ieDestino.Key.Serial;

                AppendLine(stringBuilder);
            }
        }
    }
}
