namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Identificação dos bens/grupo de bens incorporados ao ativo imobilizado (registros F120/F130, IDENT_BEM_IMOB).</summary>
    public enum BensGruposEnum
    {
        None = 0,
        Edificacoes = 1,
        EdificacoesBenfeitoriasImoveisTerceiros = 2,
        Instalacoes = 3,
        Maquinas = 4,
        Equipamentos = 5,
        Veiculos = 6,
        Outros = 99
    }
}
