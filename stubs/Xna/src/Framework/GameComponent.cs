// Stand-in for XNA 3.1: game components, the component collection and the service container.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework
{
    public interface IGameComponent
    {
        void Initialize();
    }

    public class GameComponent : IGameComponent
    {
        public GameComponent(Game game)
        {
        }

        public virtual void Initialize() { }

        public virtual void Update(GameTime gameTime) { }
    }

    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
    }

    /// <summary>
    /// Nothing in the project registers a service; ContentManager only needs an IServiceProvider.
    /// </summary>
    public class GameServiceContainer : IServiceProvider
    {
        public object GetService(Type serviceType)
        {
            return null;
        }
    }
}
