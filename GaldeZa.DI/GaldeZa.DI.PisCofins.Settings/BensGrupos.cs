/*
 * Supplies the fixed list of asset groups as a domain table keyed by BensGruposEnum. The
 * constructor subscribes a handler to OnBeforeLoadValues. When that event fires, the handler
 * replaces InicialValues with eight new rows, each pairing an enum value with one of the
 * description constants.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using static GaldeZa.DI.PisCofins.Settings.BensGrupos;

    public class BensGrupos : TableAdapterDomain<BensGruposEnum>
    {
        /// <summary>
        /// Description texts for the seed rows; changing one changes the Description stored in the
        /// matching row.
        /// </summary>
        public const String None = "Não Definido";
        public const String Edificacoes = " Edificações e Benfeitorias em Imóveis Próprios";
        public const String EdificacoesBenfeitoriasImoveisTerceiros = " Edificações e Benfeitorias em Imóveis de Terceiros";
        public const String Instalacoes = "Instalações";
        public const String Maquinas = "Máquinas";
        public const String Equipamentos = "Equipamentos";
        public const String Veiculos = "Veículos";
        public const String Outros = "Outros Bens Incorporados ao Ativo Imobilizado";

        public struct Definition
        {
            public static readonly string TableName = "BensGrupos";
        }

        public BensGrupos() : base(BensGrupos.Definition.TableName)
        {
            this.OnBeforeLoadValues += BensGrupos_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list on every firing, so repeated events replace the seeds rather than
        /// append to them. Each row is a fresh BensGrupos whose constructor attaches its own
        /// handler, but constructing the rows does not raise the event.
        /// </summary>
        private void BensGrupos_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            this.InicialValues = new List<TableAdapter>()
            {
                new BensGrupos() { ID = BensGruposEnum.None, Description = None },
                new BensGrupos() { ID = BensGruposEnum.Edificacoes, Description = Edificacoes },
                new BensGrupos() { ID = BensGruposEnum.EdificacoesBenfeitoriasImoveisTerceiros, Description = EdificacoesBenfeitoriasImoveisTerceiros },
                new BensGrupos() { ID = BensGruposEnum.Instalacoes, Description = Instalacoes },
                new BensGrupos() { ID = BensGruposEnum.Maquinas, Description = Maquinas },
                new BensGrupos() { ID = BensGruposEnum.Equipamentos, Description = Equipamentos },
                new BensGrupos() { ID = BensGruposEnum.Veiculos, Description = Veiculos },
                new BensGrupos() { ID = BensGruposEnum.Outros, Description = Outros }
            };
        }
    }
}
