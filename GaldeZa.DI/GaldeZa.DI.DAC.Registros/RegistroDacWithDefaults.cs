namespace GaldeZa.DI.DAC.Registros
{
    /// <summary>
    /// Registro da DAC criado sem parâmetros: o bloco (BlocoDac) lhe dá o ParametroDac antes de escrever.
    /// </summary>
    public abstract class RegistroDacWithDefaults : RegistroDac
    {
        protected RegistroDacWithDefaults(string registro) : base(registro)
        {
        }
    }
}
