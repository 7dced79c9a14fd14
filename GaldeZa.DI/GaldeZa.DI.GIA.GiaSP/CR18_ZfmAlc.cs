/*
 * Writes GIA-SP record 18 lines for invoices on interstate exits to the Manaus free zone that
 * carry exempt ICMS. The two-argument Append supplies the movements. Nothing is written under
 * SimplesSt, when any movement has a CPF, or when the exempt total is zero. Each qualifying
 * invoice key yields one line, with its IBGE municipality code translated to the GIA code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR18_ZfmAlc : RegistroGiaSp, IRegistroMovimentoGia
    {
        private readonly IParametroGiaSP _parametroGiaSp;
        private List<Movimento> _movimentos;
        private readonly NumericoGiaSp _notaFiscal = new NumericoGiaSp("NF", 9, true, true, 0);
        private readonly NumericoDataGiaSp _data = new NumericoDataGiaSp("Data", true, 8);
        private readonly NumericoGiaSp _valorNotaFiscal = new NumericoGiaSp("Valor", 15, true, true, 2);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnpjDestinatario = new NumericoCodigoIdentificacaoGiaSp("CNPJDest", 14, true);
        private readonly NumericoGiaSp _municipioDestinatario = new NumericoGiaSp("MunicípioDest", 5, true, true, 0);

        public CR18_ZfmAlc(IParametroGiaSP parametroGiaSp) : base("18")
        {
            _parametroGiaSp = parametroGiaSp;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_notaFiscal);
            AddField(_data);
            AddField(_valorNotaFiscal);
            AddField(_cnpjDestinatario);
            AddField(_municipioDestinatario);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            if (_parametroGiaSp.RegimeTributarioId == RegimeTributarioGiaSpEnum.SimplesSt)
                return;

            // A single movement with a non-empty CPF suppresses the whole record, the same
            // condition that sets Benef to 0 in record 14.
            if (!_movimentos.All(c => c.Participante.Cpf.IsEmpty()))
                return;

            // CFOPs 6107 and 6108 are dropped before the interstate-exit and free-zone filters.
            var movimentoSaidasInterestaduaisZfmAlc = _movimentos.Where(c => c.Cfop != "6107" && c.Cfop != "6108").ToList().SomenteSaidasInterestaduais().SomenteZonaFrancaDeManaus();

            if (movimentoSaidasInterestaduaisZfmAlc.Sum(c => c.ValorIcsmIsentas) == decimal.Zero)
                return;

            // Movements with zero exempt ICMS are skipped. Because CFOP is part of the key, one
            // invoice with two CFOPs gives two lines, while items of 100 and 50 sharing an invoice
            // and CFOP give one line with Valor 150.
            foreach (var movimentoAgrupado in movimentoSaidasInterestaduaisZfmAlc
                .Where(c => c.ValorIcsmIsentas > decimal.Zero)
                .GroupBy(c => new
                {
                    c.Serial,
                    c.DocLanc,
                    c.Cnpj,
                    c.CodigoIbgeMunicipio,
                    c.Cfop
                }))
            {
                _notaFiscal.Value = movimentoAgrupado.Key.Serial;
                _data.Value = movimentoAgrupado.Key.DocLanc;
                _valorNotaFiscal.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
                _cnpjDestinatario.Value = movimentoAgrupado.Key.Cnpj;
                _municipioDestinatario.Value = GetCodigoGiaMunicipio(movimentoAgrupado.Key.CodigoIbgeMunicipio);

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Takes the first municipality whose IBGE code matches; an unknown code throws, which
        /// stops the rest of Append.
        /// </summary>
        private string GetCodigoGiaMunicipio(string codigoIbgeMunicipio)
        {
           var registroMunicipio = _parametroGiaSp.Municipios.FirstOrDefault(c => c.CodigoIBGE == codigoIbgeMunicipio);

           if (registroMunicipio == null)
               throw new Exception("Não encontrado código do município do GIA com o código do IBGE [" + codigoIbgeMunicipio + "]");

            return registroMunicipio.CodigoGIA;
        }

        /// <summary>
        /// Stores the list before Append reads it.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
