/*
 * Base class for view models that supplies property-change notification, per-property validation
 * errors and delegate-backed commands. SetProperty and InvokePropertyChanged raise
 * PropertyChanged, with the name defaulting to the calling member. AddError and ClearError keep a
 * dictionary of messages per property and raise ErrorsChanged only when it changes; HasErrors and
 * GetErrors read the same dictionary. CreateCommand wraps delegates in a private ICommand whose
 * CanExecuteChanged is tied to WPF's CommandManager.RequerySuggested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.ViewModel
{
    /// <summary>
    /// 通知プロパティの基底クラス(プロパティ変更通知、入力エラー通知、コマンド生成)
    /// </summary>
    [Serializable]
    public abstract class NotificationPropertyBase : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        #region INotifyPropertyChanged

        /// <summary>
        /// プロパティ変更イベント
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知プロパティを値として設定するためのヘルパーメソッド
        /// </summary>
        /// <typeparam name="T">プロパティの型</typeparam>
        /// <param name="field">ストレージフィールド</param>
        /// <param name="value">プロパティの値</param>
        /// <param name="propertyName">プロパティの名前</param>
        /// <returns>値が変更された場合はtrue</returns>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // object.Equals handles nulls and uses the type's own equality. An equal value is
            // neither stored nor announced, and the method returns false.
            if (Equals(field, value))
            {
                return false;
            }
            field = value;
            InvokePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// プロパティ変更を通知する
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        public void InvokePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers this does nothing; a null name follows the
            // INotifyPropertyChanged convention of all properties changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 式からプロパティ名を取得する
        /// </summary>
        /// <typeparam name="T">プロパティの型</typeparam>
        /// <param name="expression">() => Property の形の式</param>
        /// <returns>プロパティ名</returns>
        public string GetPropertyName<T>(Expression<Func<T>> expression)
        {
            // Only a member-access body yields a name. For example, () => Name gives "Name", while
            // () => x + 1 gives null.
            return (expression.Body as MemberExpression)?.Member.Name;
        }

        #endregion

        #region INotifyDataErrorInfo

        /// <summary>
        /// プロパティ毎のエラーメッセージ
        /// </summary>
        private readonly Dictionary<string, List<string>> _Errors = new Dictionary<string, List<string>>();

        /// <summary>
        /// エラー変更イベント
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// エラーを保持しているかどうか
        /// </summary>
        [XmlIgnore]
        public bool HasErrors
        {
            // AddError creates a key only while also adding a message, and ClearError drops the
            // whole key. So this is true exactly while some property has at least one message.
            get { return _Errors.Count > 0; }
        }

        /// <summary>
        /// 指定プロパティのエラーを取得する(nullまたは空の場合は全てのエラー)
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        /// <returns>エラーメッセージ</returns>
        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name returns a new list combining every property's messages; an
            // unknown name returns null, not an empty list.
            if (string.IsNullOrEmpty(propertyName))
            {
                List<string> all = new List<string>();
                foreach (List<string> errors in _Errors.Values)
                {
                    all.AddRange(errors);
                }
                return all;
            }
            List<string> list;
            // The stored list itself is returned, not a copy.
            return _Errors.TryGetValue(propertyName, out list) ? list : null;
        }

        /// <summary>
        /// エラーを追加する
        /// </summary>
        /// <param name="message">エラーメッセージ</param>
        /// <param name="propertyName">プロパティ名</param>
        public void AddError(string message, [CallerMemberName] string propertyName = null)
        {
            List<string> list;
            // The first message for a property creates its list. When called from a property,
            // CallerMemberName supplies that property's name.
            if (!_Errors.TryGetValue(propertyName, out list))
            {
                list = new List<string>();
                _Errors.Add(propertyName, list);
            }
            // A duplicate message for the same property is ignored and raises no event.
            if (!list.Contains(message))
            {
                list.Add(message);
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// エラーをクリアする
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        public void ClearError([CallerMemberName] string propertyName = null)
        {
            // Removes every message of the property at once; the event is raised only if the
            // property had an entry.
            if (_Errors.Remove(propertyName))
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region コマンド

        /// <summary>
        /// コマンドを生成する
        /// </summary>
        /// <param name="execute">実行処理</param>
        /// <param name="canExecute">実行可否(nullの場合は常に実行可能)</param>
        /// <returns>コマンド</returns>
        public ICommand CreateCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            return new DelegateCommand(execute, canExecute);
        }

        /// <summary>
        /// デリゲートを実行するコマンド
        /// </summary>
        private sealed class DelegateCommand : ICommand
        {
            /// <summary> 実行処理 </summary>
            private readonly Action<object> _Execute;

            /// <summary> 実行可否 </summary>
            private readonly Func<object, bool> _CanExecute;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
            {
                _Execute = execute;
                _CanExecute = canExecute;
            }

            /// <summary>
            /// 実行可否の変更イベント
            /// </summary>
            public event EventHandler CanExecuteChanged
            {
                // Forwarding to RequerySuggested lets WPF re-query CanExecute on its own triggers,
                // such as focus or input changes, without the command raising the event.
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            /// <summary>
            /// 実行可否
            /// </summary>
            public bool CanExecute(object parameter)
            {
                // A null predicate means the command can always execute.
                return _CanExecute == null || _CanExecute(parameter);
            }

            /// <summary>
            /// 実行
            /// </summary>
            public void Execute(object parameter)
            {
                // A null execute delegate makes Execute a no-op.
                _Execute?.Invoke(parameter);
            }
        }

        #endregion
    }
}
