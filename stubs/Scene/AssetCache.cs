// Stand-in for the game's asset cache and its input prefabs, which can't be had here: each prefab
// is an object carrying the framework's input component and the input behaviour asked for.
using System;
using System.Collections.Generic;
using Fensalix.Asset;
using HeavisideCreations.Input;
using UnityEngine;

namespace Fensalix.Coffee.Scene
{
    internal sealed class AssetCache : IAssetCache
    {
        /// <summary>
        /// The addresses of the input prefabs the scene holds.
        /// </summary>
        private static readonly HashSet<string> c_InputPrefabAddresses = new HashSet<string>
        {
            "Input/Coffee/CoffeeSelectionInput",
            "Input/Coffee/CoffeeScoopingInput",
            "Input/Coffee/CoffeeMillingInput",
            "Input/Coffee/CoffeeBrewPreInfusionInput",
            "Input/Coffee/CoffeeBrewInput",
            "Input/Coffee/CoffeeResultInput",
        };

        public T Instantiate<T>(string address, Transform parent) where T : Component
        {
            if (!c_InputPrefabAddresses.Contains(address))
            {
                throw new ArgumentException($"No prefab at {address}.", nameof(address));
            }

            var instance = new GameObject(address);
            instance.transform.SetParent(parent);
            instance.AddComponent<InputtableComponent>();
            return instance.AddComponent<T>();
        }
    }
}
