/*
 * Defines the callback signature for handlers that receive a sender and an AccountEventArgs
 * instance.
 */
using System.Windows.Markup;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
	public delegate void AccountEventHandler(object sernder, AccountEventArgs args);
}
