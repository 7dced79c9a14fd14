/*
 * Builds the M001 opening record and, at construction, the whole tree of M child records, all
 * sharing one contribution store. The M100 and M500 branches are left out when the store reports
 * the cash regime. Append first runs the tax calculation on the store. It then writes the movement
 * indicator, 0 when any M100, M200, M500 or M600 records or M400 movements exist and 1 otherwise,
 * and appends the children only in the first case.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM001 : RegistroAbertura
    {
        /// <summary>
        /// This one store instance is passed to every child record, so all of them read the same
        /// calculated data.
        /// </summary>
        readonly IContribStore _storeContrib;

        public RegistroM001(IContribStore storeContrib) : base("M001")
        {
            this._storeContrib = storeContrib;
            // The tree is fixed here, so the cash-regime check is read at construction time and
            // not at Append time.
            this.AddChieldRecords();
        }
        private void AddChieldRecords()
        {
            #region AddChieldRecords
            // Outside the cash regime, M100 gets M105 plus M110, and M110 has its own child M115.
            if (!this._storeContrib.IsRegimeCaixa())
            {
                var m110 = new RegistroM110(this._storeContrib)
                {
                    Registros = new List<IRegistro>
                    {
                        new RegistroM115(this._storeContrib)
                    }
                };
                var registrosM100 = new List<IRegistro>
                {
                    new RegistroM105(this._storeContrib),
                    m110
                };
                var m100 = new RegistroM100(this._storeContrib)
                {
                    Registros = registrosM100
                };
                this.AddRecord(m100);
            }

            // M200 and its descendants take their children as IRegistroFilho lists in the
            // constructor. This makes the nesting M200 > M205/M210 > M211/M215/M220/M230, with
            // M225 under M220.
            var m200 = new RegistroM200(this._storeContrib,
                new List<IRegistroFilho>
                {
                    new RegistroM205(this._storeContrib),
                    new RegistroM210(this._storeContrib,
                        new List<IRegistroFilho>
                        {
                            new RegistroM211(this._storeContrib),
                            new RegistroM215(this._storeContrib),
                            new RegistroM220(this._storeContrib,
                                new List<IRegistroFilho>
                                {
                                    new RegistroM225(this._storeContrib)
                                }),
                            new RegistroM230(this._storeContrib)
                        })
                });
            this.AddRecord(m200);

            // M350 is added with no children.
            var m350 = new RegistroM350(this._storeContrib);
            this.AddRecord(m350);

            // M400 gets M410 through the Registros property.
            var m400 = new RegistroM400(this._storeContrib)
            {
                Registros = new List<IRegistro>
                {
                    new RegistroM410(this._storeContrib)
                }
            };
            this.AddRecord(m400);
            // Uses the same cash-regime condition as M100, so M500 (with M505 and M510 > M515)
            // appears exactly when M100 does.
            if (!this._storeContrib.IsRegimeCaixa())
            {
                var m510 = new RegistroM510(this._storeContrib)
                {
                    Registros = new List<IRegistro>
                    {
                        new RegistroM515(this._storeContrib)
                    }
                };
                var registrosM500 = new List<IRegistro>
                {
                    new RegistroM505(this._storeContrib),
                    m510
                };
                var m500 = new RegistroM500(this._storeContrib)
                {
                    Registros = registrosM500
                };
                this.AddRecord(m500);
            }
            // Mirrors the M200 tree, with M605 and M610 > M611/M615/M620(M625)/M630.
            var m600 = new RegistroM600(this._storeContrib,
                new List<IRegistroFilho>
                {
                    new RegistroM605(this._storeContrib),
                        new RegistroM610(this._storeContrib,
                            new List<IRegistroFilho>
                            {
                                new RegistroM611(this._storeContrib),
                                new RegistroM615(this._storeContrib),
                                new RegistroM620(this._storeContrib,
                                    new List<IRegistroFilho>
                                    {
                                        new RegistroM625(this._storeContrib)
                                    }),
                                new RegistroM630(this._storeContrib)
                            })
                });
            this.AddRecord(m600);
            // M800 with its M810 child is added last.
            var m800 = new RegistroM800(this._storeContrib)
            {
                Registros = new List<IRegistro>
                {
                    new RegistroM810(this._storeContrib)
                }
            };
            this.AddRecord(m800);
            #endregion
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The calculation runs before the checks below read the store's M100 to M600 record
            // lists.
            this._storeContrib.ApurarImposto();

            /* RN - Se o contribuinte transmitir o bloco M, tem que transmitir ao menos um registro dos blocos
               M100, M200, M500 e/ou M600*/
            var flagTransmitirRegistros = this._storeContrib.M100Records.Any() ||
                                          this._storeContrib.M200Records.Any() ||
                                          this._storeContrib.M500Records.Any() ||
                                          this._storeContrib.M600Records.Any() ||
                                          this._storeContrib.MovimentosDoRegistroM400();
            // Indicator 0 means there is data to write; 1 means the block has no data.
            this.AppendLineIndicadorMovimento(stringBuilder, flagTransmitirRegistros ? (short) 0 : (short) 1);
            // With no data only the M001 line itself is written and no child record is appended.
            if (!flagTransmitirRegistros)
                return;

            // The children are appended in the order AddChieldRecords added them.
            foreach (IRegistro record in this.Registros)
                record.Append(stringBuilder);
        }
    }
}
