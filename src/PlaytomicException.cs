/*
 * Passes a message and an optional inner exception straight to ServerException.
 */
using System;

[Serializable]
public class PlaytomicException : ServerException
{
    public PlaytomicException(string message = "", Exception inner = null)
        : base(message, inner)
    { }
};
