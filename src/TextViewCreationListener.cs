/*
 * Attaches a per-view controller to every document text view. The controller shows a popup list at
 * the caret of names taken from the code model, and inserts the chosen one. The controller starts
 * a timer that polls the view properties until a MyKeyProcessor appears, then subscribes to its
 * ShowPopup event. On that event it reads the function or property and the enclosing type at the
 * caret. It fills the shared DataManager with plain, quoted and class-qualified variants and shows
 * the list as an adornment. While the list is open, command-filter keys navigate, insert or close
 * it. Any caret move or buffer edit closes it, and closing the view unhooks everything.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Text.Editor;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Utilities;
using EnvDTE;
using EnvDTE80;
using System.Threading;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using System.Windows.Controls;
using System.Windows;
using SyvoRix.VS10X.Common;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Operations;
using TextBlock = System.Windows.Controls.TextBlock;

namespace SyvoRix.VS10X.InsertDebugNames
{
	/// <summary>
	/// Exported for views with text content in the document role; the imports below are set on this
	/// instance by composition before views are reported to it.
	/// </summary>
	[Export(typeof(IWpfTextViewCreationListener))]
	[ContentType("text")]
	[TextViewRole(PredefinedTextViewRoles.Document)]
	internal sealed class TextViewCreationListener : IWpfTextViewCreationListener
	{
		#region Variable Exports

		/// <summary>
		/// Declares the adornment layer under the same name each sink passes to GetAdornmentLayer,
		/// ordered after the caret layer so the list is drawn over it.
		/// </summary>
		[Export(typeof(AdornmentLayerDefinition))]
		[Name("CS10InsertDebugNamesAdornmentLayer")]
		[Order(After = PredefinedAdornmentLayers.Caret)]
		public AdornmentLayerDefinition InsertDebugNamesLayerDefinition;
		#endregion

		/// <summary>
		/// Passed to every sink, which uses it to find the ITextDocument of its buffer when it
		/// first builds the code model.
		/// </summary>
		[Import]
		private ITextDocumentFactoryService _textDocumentFactoryService = null;

		[Import]
		internal IEditorOperationsFactoryService EditorOperationsFactoryService { get; set; }

		[Import(typeof(IVsEditorAdaptersFactoryService))]
		internal IVsEditorAdaptersFactoryService EditorAdaptersFactoryService { get; set; }

		/// <summary>
		/// Resolved through a DteAdapter on the first view created and then handed unchanged to
		/// every later view.
		/// </summary>
		private OptionsService _optionsService;

		private TextViewSinkManager _sinkManager;

		public TextViewCreationListener()
		{
			try
			{
				_sinkManager = new TextViewSinkManager();
			}
			catch(Exception ex)
			{
				Xout.LogExc(ex);
			}
		}

		/// <summary>
		/// Each view gets its own CommandFilter and editor operations, while the options service
		/// and the sink manager's DataManager are shared by all views of this listener.
		/// </summary>
		void IWpfTextViewCreationListener.TextViewCreated(IWpfTextView textView)
		{
			try
			{
				//Get Service
				if(_optionsService == null)
				{
					var dteAdapter = new DteAdapter(textView.TextBuffer);
					_optionsService = dteAdapter.OptionsService;
				}

				var editorOperations = EditorOperationsFactoryService.GetEditorOperations(textView);
				_sinkManager.Add(textView, editorOperations, _optionsService, new CommandFilter(textView), EditorAdaptersFactoryService, _textDocumentFactoryService);


				return;
			}
			catch(Exception ex)
			{
				Xout.LogExc(ex);
			}
		}


		/// <summary>
		/// Keeps one sink per open view and a single DataManager that every sink binds its list to,
		/// so all popups show the same item collection.
		/// </summary>
		private class TextViewSinkManager
		{
			private DataManager _dataManager = new DataManager();

			private List<TextViewSink> sinks = new List<TextViewSink>();

			public void Add(IWpfTextView textView, IEditorOperations editorOperations, OptionsService optionsService, CommandFilter commandFilter, IVsEditorAdaptersFactoryService EditorAdaptersFactoryService, ITextDocumentFactoryService textDocumentFactoryService)
			{
				try
				{
					var sink = new TextViewSink(textView, editorOperations, optionsService, commandFilter, EditorAdaptersFactoryService, _dataManager, textDocumentFactoryService);
					// The handler is attached before the sink is stored, so when the view closes
					// the sink can ask to be removed from the list.
					sink.Closed += _sink_Closed;

					sinks.Add(sink);
				}
				catch(Exception ex)
				{
					Xout.LogExc(ex);
				}

			}

			private void _sink_Closed(object sender, EventArgs e)
			{
				try
				{
					var sink = sender as TextViewSink;
					if(sink != null)
					{
						sinks.Remove(sink);
					}
				}
				catch(Exception ex)
				{
					Xout.LogExc(ex);
				}
			}

			/// <summary>
			/// Per-view controller that owns the popup adornment, the command-filter hookup, the
			/// key-processor search and the open/closed state of the list.
			/// </summary>
			private class TextViewSink
			{
				public event EventHandler Closed;

				private void OnClosed()
				{
					var closed = Closed;
					if(closed != null) closed(this, new EventArgs());
				}


				/// <summary>
				/// The same tag is used to add and to remove the adornment, so both calls must see
				/// this value.
				/// </summary>
				private string _adornmentTag = "CS10InsertDebugNames";
				string _lastExplicitPaste = String.Empty;


				private IWpfTextView _textView = null;
				private IEditorOperations _editorOperations;
				private UI _adornment = null;
				private IAdornmentLayer _layer = null;
				private OptionsService _optionsService;
				private CommandFilter _commandFilter = null;
				/// <summary>
				/// Null until the polling timer finds a MyKeyProcessor in the view's property bag;
				/// ShowPopup can only fire after that, so every show path sees it set.
				/// </summary>
				private MyKeyProcessor _keyProcessor;
				private Timer _timerKeyProcessorFinder;
				private TimerCallback _timerKeyProcessorFinderCallback;

				private IVsEditorAdaptersFactoryService _editorAdaptersFactoryService;

				private ITextDocumentFactoryService _textDocumentFactoryService;

				#region Private Variables
				/// <summary>
				/// True between _ShowAdornment and _SetPopupClosed; the same value is copied into
				/// the command filter's and the key processor's PopupOpen flags.
				/// </summary>
				private bool _popupOpen;
				private DataManager _dataManager;
				private DTE2 _dte2 = null;
				#endregion

				public TextViewSink(IWpfTextView textView, IEditorOperations editorOperations, OptionsService optionsService, CommandFilter commandFilter, IVsEditorAdaptersFactoryService EditorAdaptersFactoryService, DataManager dataManager, ITextDocumentFactoryService textDocumentFactoryService)
				{
					_textView = textView;
					_optionsService = optionsService;
					_commandFilter = commandFilter;
					_editorAdaptersFactoryService = EditorAdaptersFactoryService;
					_textDocumentFactoryService = textDocumentFactoryService;
					_dataManager = dataManager;
					DteAdapter dteAdapter = new DteAdapter(_textView.TextBuffer);
					_dte2 = dteAdapter.DTE2;

					//Get Services
					_editorOperations = editorOperations;

					//Create Adornment
					_adornment = new UI();
					// The list binds to the shared DataManager, so refilling it in _FillWithData
					// updates the list's contents directly.
					_adornment.DataContext = _dataManager;
					_adornment.listbox.ItemsSource = _dataManager.Items;
					_adornment.listbox.SelectionChanged += listbox_SelectionChanged;
					_adornment.Loaded += _adornment_Loaded;
					_adornment.Unloaded += _adornment_Unloaded;
					_adornment.ItemDoubleClick += _adornment_ItemDoubleClick;

					//Creat layer
					_layer = _textView.GetAdornmentLayer("CS10InsertDebugNamesAdornmentLayer");

					//Connect events
					_ConnectAllEvents();

					//find processor
					_timerKeyProcessorFinderCallback = _KeyProcessorFinderCallback;
					// One-shot timer: it fires once after 100 ms on a thread-pool thread, and the
					// callback rearms it itself while no key processor is found.
					_timerKeyProcessorFinder = new Timer(_timerKeyProcessorFinderCallback, null, 100, Timeout.Infinite);

				}

				private void _adornment_ItemDoubleClick(object sender, EventArgs e)
				{
					// A double-click takes the same path as the Enter key, so it inserts the
					// selected item's text.
					_commandFilter_ControlKeyPressed(null, new CommandFilter.ControlKeyPressedEventArgs(CommandFilter.ControlKeyKind.Enter));
				}

				/// <summary>
				/// Set before every programmatic change of the list so the resulting
				/// SelectionChanged is skipped and does not overwrite _lastSel; the handler clears
				/// it after skipping one event.
				/// </summary>
				private bool _dontExecuteNextSelChange;
				/// <summary>
				/// Last non-negative index chosen, restored as the selection whenever the list is
				/// shown again.
				/// </summary>
				private int _lastSel;

				private void listbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
				{
					try
					{
						if(_dontExecuteNextSelChange)
						{
							_dontExecuteNextSelChange = false;
							return;
						}

						// Clearing the list reports index -1; ignoring it keeps the previous
						// choice for the next refill.
						if(_adornment.listbox.SelectedIndex != -1)
						{
							_lastSel = _adornment.listbox.SelectedIndex;
						}

					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}
				}

				#region Connect/disconnect events
				private void _ConnectAllEvents()
				{
					_textView.GotAggregateFocus += _textView_GotAggregateFocus;
					_textView.LayoutChanged += _textView_LayoutChanged;
					_textView.Closed += _textView_Closed;
				}

				private void _DisconnectAllEvents()
				{
					_textView.Closed -= _textView_Closed;
					_textView.LayoutChanged -= _textView_LayoutChanged;
					_textView.GotAggregateFocus -= _textView_GotAggregateFocus;
				}

				/// <summary>
				/// While the popup is open, each layout pass adds the adornment back if it is no
				/// longer visible and moves it to follow the caret.
				/// </summary>
				void _textView_LayoutChanged(object sender, TextViewLayoutChangedEventArgs e)
				{
					try
					{
						if(_popupOpen)
						{
							if(!_adornment.IsVisible)
							{
								_ShowAdornment();
							}
							_RepositionAdornment();
						}
					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}
				}


				/// <summary>
				/// The command filter is attached on focus instead of at construction;
				/// _AddCommandFilter checks Added, so repeated focus events attach it only once.
				/// </summary>
				private void _textView_GotAggregateFocus(object sender, EventArgs e)
				{
					try
					{
						_AddCommandFilter();
					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}
				}

				/// <summary>
				/// The parent is notified first so the sink leaves the manager's list even if a
				/// later cleanup step throws.
				/// </summary>
				private void _textView_Closed(object sender, EventArgs e)
				{
					try
					{
						OnClosed(); //Notify parent
						_timerKeyProcessorFinder.Dispose();

						_RemoveCommandFilter();
						_DisconnectAllEvents();
					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}
				}
				#endregion


				/// <summary>
				/// Caps the polling: the check compares the value before the increment, so 1001
				/// lookups run, about 100 seconds at 100 ms each, before the search gives up.
				/// </summary>
				private int keyProcessorFinderCallback_InfiniteLoopPrevention;
				private void _KeyProcessorFinderCallback(object data)
				{
					try
					{
						if(keyProcessorFinderCallback_InfiniteLoopPrevention++ > 1000)
						{
							return;
						}

						try
						{
							// GetProperty throws while the key is absent; the exception is
							// swallowed and the null check below schedules another try.
							_keyProcessor = _textView.Properties.GetProperty<MyKeyProcessor>(typeof(MyKeyProcessor));
						}
						catch {}

						if(_keyProcessor == null)
						{
							_timerKeyProcessorFinder.Change(100, Timeout.Infinite);
						}
						else
						{
							// Subscribed once; after this the timer is not rearmed.
							_keyProcessor.ShowPopup += _keyProcessor_ShowPopup;
						}
					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}
				}

				private void _keyProcessor_ShowPopup(object sender, EventArgs e)
				{
					try
					{
						// The popup is shown only if the fill produced at least one item.
						_FillWithData();

						if(_dataManager.Items.Count > 0)
						{
							_ShowAdornment();
						}
					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}
				}
				/// <summary>
				/// Code model of this view's file, built on first use and cached for the life of
				/// the sink.
				/// </summary>
				private FileCodeModel2 _fcm2;
				/// <summary>
				/// Finds the element under the active document's selection anchor and rebuilds the
				/// list. A function named Foo with prototype P in class Bar yields eight items:
				/// Foo, "Foo", P, "P", Bar.Foo, "Bar.Foo", Bar.P and "Bar.P". A property yields at
				/// most four, because it has no prototype. If no function or property is found, the
				/// list is left empty.
				/// </summary>
				private void _FillWithData()
				{
					ITextDocument textDocument;

					if(_fcm2 == null)
					{
						DteAdapter dteAdapter = new DteAdapter(_textView.TextBuffer);
						textDocument = null;
						if(_textDocumentFactoryService.TryGetTextDocument(_textView.TextBuffer, out textDocument))
						{
							_fcm2 = dteAdapter.GetTextDocumentFcm(textDocument);
						}

						if(_fcm2 == null)
						{
							return;
						}
					}

					Document doc = null;
					try
					{
						// Failures in this DTE call and in the code-model calls below are
						// swallowed and count as "nothing found".
						doc = _dte2.ActiveDocument; //exception
					}
					catch {}
					if(doc == null)
					{
						return;
					}

					TextDocument textDocumentCode = null;
					try
					{
						textDocumentCode = doc.Object("TextDocument") as TextDocument; //exception
					}
					catch {}

					if(textDocumentCode == null)
					{
						return;
					}

					var po = textDocumentCode.Selection.AnchorPoint;

					string className = String.Empty;
					CodeType ct = null;
					// Kinds are tried in this order: class, interface, enum, then struct; the
					// first one found at the point supplies the type name used for qualified
					// items.
					try
					{
						ct = _fcm2.CodeElementFromPoint(po, vsCMElement.vsCMElementClass) as CodeType; //exception
					}
					catch {}

					if(ct == null)
					{
						try
						{
							ct = _fcm2.CodeElementFromPoint(po, vsCMElement.vsCMElementInterface) as CodeType; //exception
						}
						catch {}

						if(ct == null)
						{
							try
							{
								ct = _fcm2.CodeElementFromPoint(po, vsCMElement.vsCMElementEnum) as CodeType; //exception
							}
							catch {}

							if(ct == null)
							{
								try
								{
									ct = _fcm2.CodeElementFromPoint(po, vsCMElement.vsCMElementStruct) as CodeType; //exception
								}
								catch {}
							}
						}
					}

					if(ct != null)
					{
						className = ct.Name;
					}

					string name = String.Empty;
					string fullName = String.Empty;

					string img = "";
					CodeFunction cf = null;
					try
					{
						cf = _fcm2.CodeElementFromPoint(po, vsCMElement.vsCMElementFunction) as CodeFunction; //exception
					}
					catch {}

					if(cf != null)
					{
						name = cf.Name;
						// Only functions get a prototype; it is built with parameter names and
						// becomes the "full" variants.
						fullName = cf.get_Prototype((int)vsCMPrototype.vsCMPrototypeParamNames);
					}
					else
					{
						CodeProperty cp = null;
						try
						{
							cp = _fcm2.CodeElementFromPoint(po, vsCMElement.vsCMElementProperty) as CodeProperty; //exception
						}
						catch {}

						if(cp != null)
						{
							name = cp.Name;
							// The icon path goes only to the class-qualified items; for functions
							// it stays empty.
							img = "img\\property.ico";
						}

					}

					// Each change to the bound collection may change the list's selection, so the
					// skip flag is set again before every call.
					_dontExecuteNextSelChange = true;
					_dataManager.Clear();
					if(name.Length > 0)
					{
						_dontExecuteNextSelChange = true;
						_dataManager.AddItem(name, false, "");

						_dontExecuteNextSelChange = true;
						_dataManager.AddItem(String.Format("\"{0}\"", name), false, "");

						if(fullName.Length > 0)
						{
							_dontExecuteNextSelChange = true;
							_dataManager.AddItem(fullName, false, "");

							_dontExecuteNextSelChange = true;
							_dataManager.AddItem(String.Format("\"{0}\"", fullName), false, "");
						}

						if(className.Length > 0)
						{
							_dontExecuteNextSelChange = true;
							_dataManager.AddItem(String.Format("{0}.{1}", className, name), true, img);

							_dontExecuteNextSelChange = true;
							_dataManager.AddItem(String.Format("\"{0}.{1}\"", className, name), true, img);

							if(fullName.Length > 0)
							{
								_dontExecuteNextSelChange = true;
								_dataManager.AddItem(String.Format("{0}.{1}", className, fullName), true, img);

								_dontExecuteNextSelChange = true;
								_dataManager.AddItem(String.Format("\"{0}.{1}\"", className, fullName), true, img);
							}
						}


					}

					if(_dataManager.Items.Count == 0) return;

					// Keeps the restored selection in range. For example, index 6 from an
					// eight-item function list becomes 3 when a property list has four items.
					if(_lastSel > _dataManager.Items.Count - 1)
					{
						_lastSel = _dataManager.Items.Count - 1;
					}


				}



				/// <summary>
				/// Subscribed only while the popup is open, through _ConnectControlEvents.
				/// </summary>
				private void _commandFilter_ControlKeyPressed(object sender, CommandFilter.ControlKeyPressedEventArgs e)
				{
					try
					{
						switch(e.KeyKind)
						{
							case CommandFilter.ControlKeyKind.Escape:
								if(_popupOpen)
								{
									_HideAdornment();
								}
								break;
							case CommandFilter.ControlKeyKind.Enter:
								var item = _adornment.listbox.SelectedItem as DataItem;

								// The popup is not closed here; the insertion edits the buffer,
								// and TextBuffer_Changing then hides it.
								_editorOperations.InsertText(item.Text);
								break;
							case CommandFilter.ControlKeyKind.ArrowDn:
								// Arrow keys move the selection one step and stop at either end;
								// they do not wrap around.
								if(_adornment.listbox.SelectedIndex < _adornment.listbox.Items.Count - 1)
								{
									_adornment.listbox.SelectedIndex += 1;
								}
								break;
							case CommandFilter.ControlKeyKind.ArrowUp:
								if(_adornment.listbox.SelectedIndex > 0)
								{
									_adornment.listbox.SelectedIndex -= 1;
								}
								break;
						}

					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);

					}
				}

				#region Add/Remove command filter
				private void _AddCommandFilter()
				{
					if(!_commandFilter.Added)
					{
						_vsTextView = _editorAdaptersFactoryService.GetViewAdapter(_textView);
						if(_vsTextView != null)
						{
							IOleCommandTarget next;
							// On success the view returns the next command target in the chain.
							int hr = _vsTextView.AddCommandFilter(_commandFilter, out next);
							if(hr == VSConstants.S_OK)
							{
								_commandFilter.Added = true;

								//you'll need the next target for Exec and QueryStatus
								if(next != null)
									_commandFilter.NextTarget = next;
							}
						}
					}
				}

				private void _RemoveCommandFilter()
				{
					if(_vsTextView != null)
					{
						_vsTextView.RemoveCommandFilter(_commandFilter);
					}
				}
				#endregion

				/// <summary>
				/// Hides an open instance first so the adornment is never added twice, then adds it
				/// over a span covering the whole current snapshot.
				/// </summary>
				private void _ShowAdornment()
				{
					if(_popupOpen)
					{
						_HideAdornment();
					}

					var span = new SnapshotSpan(_textView.TextSnapshot, 0, _textView.TextSnapshot.Length);
					_layer.AddAdornment(span, _adornmentTag, _adornment);

					_dontExecuteNextSelChange = true;
					// Restores the remembered selection without letting the resulting event change
					// _lastSel.
					_adornment.listbox.SelectedIndex = _lastSel;

					_popupOpen = true;
					_commandFilter.PopupOpen = true;
					_keyProcessor.PopupOpen = true;
					_ConnectControlEvents();
				}

				/// <summary>
				/// Clears the state before removing the adornment. The removal also raises
				/// Unloaded, which calls _SetPopupClosed again; this has no further effect because
				/// the event disconnection is guarded by _controlEventsConnected.
				/// </summary>
				private void _HideAdornment()
				{
					_SetPopupClosed();
					_layer.RemoveAdornmentsByTag(_adornmentTag);
				}

				void _adornment_Loaded(object sender, RoutedEventArgs e)
				{
					try
					{
						_RepositionAdornment();
					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}
				}

				/// <summary>
				/// Puts the list above the caret, or else below the caret's line, kept within the
				/// viewport. Example: caret top 120 with viewport top 0 and list height 150 gives a
				/// top of -30. That is out of view, so the top becomes 120 plus LineHeight.
				/// </summary>
				private void _RepositionAdornment()
				{
					var position = _textView.Caret.Position.VirtualBufferPosition;

					var linesContainingPosition = _textView.GetTextViewLineContainingBufferPosition(position.Position);
					if(linesContainingPosition == null)
					{
						return;
					}

					var caretCharacterBounds = linesContainingPosition.GetExtendedCharacterBounds(position);

					var popupHeight = _adornment.ActualHeight;
					var popupWidth = _adornment.ActualWidth;

					var adornmentTop = caretCharacterBounds.Top - popupHeight;

					if(adornmentTop < 0 || adornmentTop < _textView.ViewportTop)
					{
						adornmentTop = caretCharacterBounds.Top + _textView.LineHeight;

						if(adornmentTop < _textView.ViewportTop)
							adornmentTop = _textView.ViewportTop;
					}

					var adornmentLeft = caretCharacterBounds.Left;
					// Keeps the list inside the viewport horizontally.
					if(adornmentLeft < _textView.ViewportLeft)
					{
						adornmentLeft = _textView.ViewportLeft;
					}
					else if(adornmentLeft + popupWidth > _textView.ViewportRight)
					{
						adornmentLeft = _textView.ViewportRight - popupWidth;
					}

					Canvas.SetTop(_adornment, adornmentTop);
					Canvas.SetLeft(_adornment, adornmentLeft);
				}

				private void _SetPopupClosed()
				{
					_popupOpen = false;
					_commandFilter.PopupOpen = false;
					_keyProcessor.PopupOpen = false;
					_DisconnectControlEvents();
				}

				/// <summary>
				/// Any removal from the visual tree, including one made by the editor, marks the
				/// popup closed, so LayoutChanged will not bring it back.
				/// </summary>
				void _adornment_Unloaded(object sender, RoutedEventArgs e)
				{
					try
					{
						_SetPopupClosed();
					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}
				}

				private IVsTextView _vsTextView;

				/// <summary>
				/// Guards the event wiring below so connecting and disconnecting each take effect
				/// only once per open or close.
				/// </summary>
				private bool _controlEventsConnected = false;
				private void _ConnectControlEvents()
				{
					if(!_controlEventsConnected)
					{
						_controlEventsConnected = true;
						_textView.Caret.PositionChanged += Caret_PositionChanged;
						_textView.TextBuffer.Changing += TextBuffer_Changing;
						_commandFilter.ControlKeyPressed += _commandFilter_ControlKeyPressed;
					}
				}

				private void _DisconnectControlEvents()
				{
					if(_controlEventsConnected)
					{
						_controlEventsConnected = false;
						_textView.Caret.PositionChanged -= Caret_PositionChanged;
						_textView.TextBuffer.Changing -= TextBuffer_Changing;
						_commandFilter.ControlKeyPressed -= _commandFilter_ControlKeyPressed;
					}
				}

				/// <summary>
				/// Any caret move while the popup is open closes it.
				/// </summary>
				private void Caret_PositionChanged(object sender, CaretPositionChangedEventArgs e)
				{
					try
					{
						if(_popupOpen)
						{
							_HideAdornment();
						}
					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}

				}

				/// <summary>
				/// Any buffer edit closes the popup, including the text inserted by Enter or a
				/// double-click.
				/// </summary>
				private void TextBuffer_Changing(object sender, TextContentChangingEventArgs e)
				{
					try
					{
						if(_popupOpen)
						{
							_HideAdornment();
						}
					}
					catch(Exception ex)
					{
						Xout.LogExc(ex);
					}

				}
			}
		}

	}
}
