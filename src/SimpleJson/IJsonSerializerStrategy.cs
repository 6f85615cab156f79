using System;
using System.Diagnostics.CodeAnalysis;

// ReSharper disable LoopCanBeConvertedToQuery
// ReSharper disable RedundantExplicitArrayCreation
// ReSharper disable SuggestUseVarKeywordEvident
namespace SimpleJson
{
    /// <summary>
    /// Strategy for serializing and deserializing non-primitive objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("simple-json", "1.0.0")]
	public interface IJsonSerializerStrategy
	{
       bool TrySerializeNonPrimitiveObject(object input, out object output);
		object DeserializeObject(object value, Type type);
	}

    
}
