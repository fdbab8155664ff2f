/*
 * Wraps one product entry, received as a string-keyed dictionary, in read-only string properties;
 * fromList converts a list of such dictionaries, and ToString prints all five fields on one line.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoogleSkuInfo { 

    public GoogleSkuInfo(Dictionary<string, object> dict) { 
        // A missing key, or a value that is not a string, leaves that property null.
        if( dict.ContainsKey("title")) {
            this.title = dict["title"] as string;
        }
        if (dict.ContainsKey("price")) {
            this.price = dict["price"] as string;
        }
        if (dict.ContainsKey("type")) {
            this.type = dict["type"] as string;
        }
        if (dict.ContainsKey("description")) {
            this.description = dict["description"] as string;
        }
        if (dict.ContainsKey("productId")) {
            this.productId = dict["productId"] as string;
        }
    }

    public string title {
        get; private set;
    }

    public string price {
        get; private set;
    }

    public string type {
        get; private set;
    }

    public string description {
        get; private set;
    }

    public string productId {
        get; private set;
    }

    public static List<GoogleSkuInfo> fromList(List<object> items) {
        var result = new List<GoogleSkuInfo>();
        // foreach casts each element to Dictionary<string, object>, so an element of another type
        // throws InvalidCastException.
        foreach (Dictionary<string, object> item in items) {
            result.Add(new GoogleSkuInfo(item));
        }
        return result;
    }

    public override string ToString() {
        return string.Format("<GoogleSkuInfo> title: {0}, price: {1}, type: {2}, description: {3}, productId: {4}",
            title, price, type, description, productId);
    }
}
