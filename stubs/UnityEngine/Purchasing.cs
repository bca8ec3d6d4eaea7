// Stand-in for the Unity In-App Purchasing package and its store. No store is reached from here:
// every purchase answers unpaid and every restore fails. Only a test's own call can make a Product.
using System;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public interface IStoreController { }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    /// <summary>The store: unpaid for every product, and nothing to restore.</summary>
    internal sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension => this is T t && Application.platform == RuntimePlatform.IPhonePlayer ? t : default;
        public void RestoreTransactions(Action<bool> callback) => callback(false);
    }

    /// <summary>Reports the store's initialization to the scene (Apple platforms only, where the Apple extensions exist).</summary>
    public class IAPListener : MonoBehaviour
    {
        [Serializable] public class InitializedEvent : UnityEvent<IStoreController, IExtensionProvider> { }
        public InitializedEvent onInitialized = new InitializedEvent();

        void Start()
        {
            var store = new StandInStore();
            if (Application.platform == RuntimePlatform.IPhonePlayer) onInitialized.Invoke(store, store);
        }
    }

    /// <summary>A buy or restore button: the store's answer comes a frame after the press.</summary>
    public class IAPButton : MonoBehaviour
    {
        public enum ButtonType { Purchase, Restore }
        [Serializable] public class PurchaseEvent : UnityEvent<Product> { }
        [Serializable] public class FailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId;
        public ButtonType buttonType;
        public PurchaseEvent onPurchaseComplete = new PurchaseEvent();
        public FailedEvent onPurchaseFailed = new FailedEvent();
        public UnityEvent onRestoreComplete = new UnityEvent();
        public UnityEvent onRestoreFailed = new UnityEvent();

        void Start() => GetComponent<Button>().onClick.AddListener(() => StartCoroutine(Answer()));

        private IEnumerator Answer()
        {
            yield return null;
            if (buttonType == ButtonType.Purchase)
                onPurchaseFailed.Invoke(new Product(new ProductDefinition(productId)), PurchaseFailureReason.PaymentDeclined);
            else
                new StandInStore().RestoreTransactions(ok => (ok ? onRestoreComplete : onRestoreFailed).Invoke());
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public static class Obfuscator
    {
        /// <summary>The receipt keys stay scrambled here: nothing is decoded.</summary>
        public static byte[] DeObfuscate(byte[] data, int[] order, int key) => throw new NotSupportedException("no receipt validation in this build");
    }
}
