/*
 * Writes the lines of record "37", quadro 16, which show the FUMDES and social fund balances.
 * There is one line per item from ObterDemostrativoValorSaldoFundos, in the fixed order 010 to
 * 199. Values are sums over the store's Registro36Dime entries, credit balances from the previous
 * period's settings, or splits of the store's net fund values into credit to carry forward and
 * amount to pay. When writing items 098 and 198, the new credit balances are also saved through
 * DimeServico, so each Append call persists them for the next period. No lines are written when
 * Registro36Dime is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIME.Settings.Enuns;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro37 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly GaldeZa.DI.Sped.Campos.Alpha _item;
        private readonly NumericoGiaSp _valor;
        private readonly IDimeStore _dimeStore;

        /// <summary>
        /// Quadro is fixed at "16" for every line; the constructor assigns it once and Append never
        /// changes it.
        /// </summary>
        private readonly Sped.Campos.Alpha _quadro = new Sped.Campos.Alpha("Quadro", 2, false, true);

        public Registro37(IDimeStore dimeStore)
            : base("37")
        {
            _dimeStore = dimeStore;
            _item = new GaldeZa.DI.Sped.Campos.Alpha("item", 3);
            _valor = new NumericoGiaSp("Valor", 17, false, true, 2);
            AdicionarCampos();
            _quadro.Value = "16";
        }

        private void AdicionarCampos()
        {
            AddField<Sped.Campos.Alpha>(_quadro);
            AddField<GaldeZa.DI.Sped.Campos.Alpha>(_item);
            AddField<NumericoGiaSp>(_valor);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            //DEMOSTRATIVO001 - VALOR DO SALDO
            if (!_dimeStore.Registro36Dime.Any())
            {
                return;
            }

            foreach (var item in ObterDemostrativoValorSaldoFundos())
            {
                switch (item.TipoDemostrativo)
                {
                    //10
                    case DemostrativoValorSaldoFundosEnum.SomaValorFUMDES:
                        _item.Value = item.Item;
                        // Sums the FUMDES amount of every record 36 entry; the sum is 0 if none
                        // carry a value.
                        _valor.Value = _dimeStore.Registro36Dime.Sum(c => c.ValorFumdes);
                        break;
                    //20
                    case DemostrativoValorSaldoFundosEnum.SaldoCredorFUMDESApuradoMesAnterior:
                        _item.Value = item.Item;
                        // Takes the credit balance that was stored for the previous period, which
                        // items 098 and 198 save on each run.
                        _valor.Value = _dimeStore.DimeSettingtAnterior.ValorFumdesCredor;
                        break;
                    //30
                    case DemostrativoValorSaldoFundosEnum.SomaValorFUMDESRelativoDevolucao:
                        _item.Value = item.Item;
                        _valor.Value = _dimeStore.Registro36Dime.Sum(c => c.ValorFumdesDevolucao);
                        break;
                    //98
                    case DemostrativoValorSaldoFundosEnum.SaldoCredorFUMDESMesSeguinteColuna:
                        _item.Value = item.Item;
                        // A negative net FUMDES is a credit to carry. For example, -150 prints 150
                        // here and is saved as the new credit, while item 099 prints 0.
                        _valor.Value = _dimeStore.ValorFUMDES < 0 ? Math.Abs(_dimeStore.ValorFUMDES) : 0;
                        _dimeStore.DimeServico.SalvarValorFumdesCredor(_dimeStore.DimeScSetting, _valor.Value.To<decimal>());
                        break;
                    //99
                    case DemostrativoValorSaldoFundosEnum.FUMDESRecolher:
                        _item.Value = item.Item;
                        // A positive net FUMDES is the amount to pay and a negative one becomes 0,
                        // so at most one of items 098 and 099 is non-zero.
                        _valor.Value = _dimeStore.ValorFUMDES > 0 ? _dimeStore.ValorFUMDES : 0;
                        break;
                    //110
                    case DemostrativoValorSaldoFundosEnum.SomaValorFUNDOSOCIAL:
                        _item.Value = item.Item;
                        _valor.Value = _dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocial);
                        break;
                    //120
                    case DemostrativoValorSaldoFundosEnum.SaldoCredorFUNDOSOCIALApuradoMesAnterior:
                        _item.Value = item.Item;
                        _valor.Value = _dimeStore.DimeSettingtAnterior.ValorFundoSocialCredor;
                        break;
                    //130
                    case DemostrativoValorSaldoFundosEnum.SomaValorFUNDOSOCIALRelativoDevolucao:
                        _item.Value = item.Item;
                        _valor.Value = _dimeStore.Registro36Dime.Sum(c => c.ValorFundoSocialDevolucao);
                        break;
                    //198
                    case DemostrativoValorSaldoFundosEnum.SaldoCredorFUNDOSOCIALMesSeguinte:
                        _item.Value = item.Item;
                        _valor.Value = _dimeStore.ValorFUNDOSocial < 0 ? Math.Abs(_dimeStore.ValorFUNDOSocial) : 0;
                        // Saves the carried social fund credit so that the next period's item 120
                        // can read it from the previous settings.
                        _dimeStore.DimeServico.SalvarValorFundoSocialCredor(_dimeStore.DimeScSetting, _valor.Value.To<decimal>());
                        break;
                    //199
                    case DemostrativoValorSaldoFundosEnum.FUNDOSOCIALRecolher:
                        _item.Value = item.Item;
                        _valor.Value = _dimeStore.ValorFUNDOSocial > 0 ? _dimeStore.ValorFUNDOSocial : 0;
                        break;
                    // Any other type still writes its item code, with a zero value.
                    default:
                        _item.Value = item.Item;
                        _valor.Value = 0m;
                        break;

                }

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        /// <summary>
        /// Builds the ten items in output order, each pairing a type with the three-digit code
        /// written to the item field. The FUMDES block runs from 010 to 099 and the social fund
        /// block from 110 to 199.
        /// </summary>
        public List<DemostrativoValorSaldoFundos> ObterDemostrativoValorSaldoFundos()
        {
            var itens = new List<DemostrativoValorSaldoFundos>();

            //SOMA FUNDO AT 31.03.2006              
            var item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.SomaValorFUMDES,
                Item = "010"
            };
            itens.Add(item);

            //SALDO CREDOR ANTERIOR FUNDO
            item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.SaldoCredorFUMDESApuradoMesAnterior,
                Item = "020"
            };
            itens.Add(item);

            //DEDUCOES: SOMA FUNDO ART.215 RICMS
            item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.SomaValorFUMDESRelativoDevolucao,
                Item = "030"
            };
            itens.Add(item);

            //SALDO CREDOR A TRANSPORTAR
            item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.SaldoCredorFUMDESMesSeguinteColuna,
                Item = "098"
            };
            itens.Add(item);

            //SUBTOTAL A RECOLHER
            item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.FUMDESRecolher,
                Item = "099"
            };
            itens.Add(item);

            //SOMA FUNDO SOCIAL AT 31.03.2006            
            item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.SomaValorFUNDOSOCIAL,
                Item = "110"
            };
            itens.Add(item);

            // SALDO CREDOR ANTERIOR FNS A TRANSPORTAR
            item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.SaldoCredorFUNDOSOCIALApuradoMesAnterior,
                Item = "120"
            };
            itens.Add(item);

            //DEDUCOES: SOMA FNS ART.215 RICMS
            item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.SomaValorFUNDOSOCIALRelativoDevolucao,
                Item = "130"
            };
            itens.Add(item);

            //SALDO CREDOR A TRANSPORTAR
            item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.SaldoCredorFUNDOSOCIALMesSeguinte,
                Item = "198"
            };
            itens.Add(item);
            //SUBTOTAL A RECOLHER
            item = new DemostrativoValorSaldoFundos
            {
                TipoDemostrativo = DemostrativoValorSaldoFundosEnum.FUNDOSOCIALRecolher,
                Item = "199"
            };
            itens.Add(item);


            return itens;
        }



    }

    /// <summary>
    /// Holds one line's type and item code; Append reads only TipoDemostrativo and Item.
    /// </summary>
    public class DemostrativoValorSaldoFundos
    {
        public DemostrativoValorSaldoFundosEnum TipoDemostrativo { get; set; }
        public string Item { get; set; }
        public decimal Valor { get; set; }
    }
}
