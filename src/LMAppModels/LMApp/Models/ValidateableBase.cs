/*
 * Gives bindable models INotifyDataErrorInfo support backed by a Prism ErrorsContainer. Property
 * setters call ValidateProperty to store or clear DataAnnotations errors per property. The
 * container's callback raises ErrorsChanged, and bound views read the errors through GetErrors and
 * HasErrors. ValidateProperties checks every public property at once, while ValidateAllObjects
 * runs whole-object validation.
 */
using Prism.Mvvm;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LMApp.Models
{
  /// <summary>
  /// 検証用クラス 
  /// </summary>
  public class ValidateableBase : BindableBase, INotifyDataErrorInfo
	{
		/// <summary>
    /// エラー用Event 
    /// </summary>
    public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

    /// <summary>
    /// エラーリスト取得
    /// </summary>
    /// <param name="propertyName"></param>
    /// <returns></returns>
    public IEnumerable GetErrors(string? propertyName)
    {
      return (_errors.GetErrors(propertyName));
    }

		/// <summary>
		/// エラー有無プロパティ
		/// </summary>
		public bool HasErrors
		{
			get { return (_errors.HasErrors); }
		}

		/// <summary>
		/// Exposes the container so callers can set or clear errors directly, which also raises
		/// ErrorsChanged.
		/// </summary>
		public Prism.Mvvm.ErrorsContainer<string> ErrorsContainer
		{
			get { return (this._errors); }
		}

		readonly Prism.Mvvm.ErrorsContainer<string> _errors;

    public ValidateableBase()
    {
      // The container calls OnErrorsChanged with the property name whenever that property's errors
      // change.
      this._errors = new Prism.Mvvm.ErrorsContainer<string>(OnErrorsChanged);
    }

    /// <summary>
    /// エラー発生時の処理 
    /// </summary>
    /// <param name="propertyName"></param>
    private void OnErrorsChanged([CallerMemberName] string propertyName = "")
    {
      ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 初期チェック 
    /// </summary>
    public void ValidateProperties()
    {
      // Reflection returns every public instance property, including HasErrors and
      // ErrorsContainer, and each one is passed through ValidateProperty by name.
      var properties = this.GetType().GetProperties();
      foreach (var info in properties)
      {
        var value = info.GetValue(this);
        ValidateProperty(value!, info.Name);
      }
    }

    /// <summary>
    /// エラーチェック時の処理 
    /// </summary>
    /// <param name="value"></param>
    /// <param name="propertyName"></param>
    protected void ValidateProperty(Object value, [CallerMemberName] string? propertyName = null)
    {
      var validationContext = new ValidationContext(this) { MemberName = propertyName };
      var validationResults = new List<System.ComponentModel.DataAnnotations.ValidationResult>();

      // Only the attributes on the named property are checked, and the results collect one message
      // per failed attribute.
      bool isValid = System.ComponentModel.DataAnnotations.Validator.TryValidateProperty(value, validationContext, validationResults);

      if (!isValid)
      {
        // Replaces the property's earlier messages rather than adding to them.
        _errors.SetErrors(propertyName!, validationResults.Select(error => error.ErrorMessage!));
      }
      else
      {
        _errors.ClearErrors(propertyName!);
      }
    }

    /// <summary>
    /// 全check(ViewModelのOk処理実行時に呼ばれる)
    /// </summary>
    /// <returns></returns>
    internal bool ValidateAllObjects()
    {
      // While any property error is recorded, this returns false without running object
      // validation, so errors must first be cleared by revalidating their properties.
      if (!HasErrors)
      {
        var context = new ValidationContext(this);
        var results = new List<ValidationResult>();
        // validateAllProperties makes TryValidateObject check every attribute, CustomValidation and
        // ranges as well as Required.
        if (System.ComponentModel.DataAnnotations.Validator.TryValidateObject(this, context, results, true))
        {
          // データバインド、正常Validation
          return true;
        }
        else
        {
			//
			// Validate Errorの場合
			//
			IEnumerable<IGrouping<string, ValidationResult>> groups = (from e in results
                                                                       where e.MemberNames.Any()
                                                                       group e by e.MemberNames.First());
          // Results without member names are dropped and the rest are grouped by their first name,
          // so two failures on WinPoint become one SetErrors call with two messages.
          foreach (var group in groups)
          {
            this._errors.SetErrors(group.Key, group.Select(e => e.ErrorMessage!));
          }
        }
      }
      return false;
    }
  }
}
