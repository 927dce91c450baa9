/*
 * Checks both singleton bases. The component base attaches one instance under Scripts/Singletons
 * and runs OnAwake once, while the plain base builds through a non-public constructor and refuses
 * a public one.
 */
using System;
using I10NLibrary.Extensions;
using UnityEngine;
using Xunit;

namespace I10NLibrary.Tests
{
    public class SingletonTests
    {
        private class Probe : SingletonMonoBehaviourBase<Probe>
        {
            public int Awoken;

            protected override void OnAwake()
            {
                Awoken++;
            }
        }

        private class Hidden : SingletonBase<Hidden>
        {
            private Hidden()
            {
            }
        }

        private class Open : SingletonBase<Open>
        {
            public Open()
            {
            }
        }

        [Fact]
        public void SingletonComponentSitsUnderScriptsSingletonsAndAwakesOnce()
        {
            // Creating a Game runs its static constructor, which builds Scripts/Singletons before
            // Probe.Instance needs it.
            new Game();
            var probe = Probe.Instance;

            Assert.Same(probe, Probe.Instance);
            Assert.Equal(1, probe.Awoken);
            Assert.Same(GameObject.Find("Scripts/Singletons").transform, probe.gameObject.transform.parent);
            // A second Awake throws and must not rerun OnAwake.
            Assert.Throws<Exception>(() => probe.Awake());
            Assert.Equal(1, probe.Awoken);
        }

        [Fact]
        public void SingletonBaseUsesTheNonPublicConstructorOrThrows()
        {
            Assert.NotNull(Hidden.Instance);
            Assert.Same(Hidden.Instance, Hidden.Instance);
            // The refusal comes from type initialization, so it arrives wrapped, with the
            // InvalidOperationException inside.
            var error = Assert.Throws<TypeInitializationException>(() => Open.Instance);
            Assert.IsType<InvalidOperationException>(error.InnerException);
        }
    }
}
