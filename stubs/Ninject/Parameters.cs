// Substituto pequeno do Ninject (Ninject.Parameters): um valor dado na hora de resolver, para o
// parâmetro do construtor que tem o seu nome.
namespace Ninject.Parameters
{
    public interface IParameter
    {
        string Name { get; }

        object GetValue();
    }
}
