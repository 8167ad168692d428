// Keeps only digits in a phone field, and leaves the eligibility rules out of the form when the
// user chooses to have none.
function validatePhoneValue(event) {
    event.target.value = event.target.value.replace(/\D/g, '');
}

document.addEventListener('change', function (event) {
    if (event.target.type === 'radio' && event.target.closest('.ab-eligibility-rules')) {
        event.target.closest('.ab-eligibility-rules').querySelectorAll('textarea, input[type=hidden]').forEach(function (field) {
            field.disabled = event.target.value === 'none';
        });
    }
});
