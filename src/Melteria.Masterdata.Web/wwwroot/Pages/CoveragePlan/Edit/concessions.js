// Removes a selected provider from the concessions and numbers the remaining ones again, so the
// form binds them as one list.
document.addEventListener('click', function (event) {
    if (!event.target.classList.contains('remove-provider')) {
        return;
    }
    var table = event.target.closest('table');
    event.target.closest('tr').remove();
    table.querySelectorAll('tr').forEach(function (row, index) {
        row.querySelectorAll('input').forEach(function (input) {
            input.name = input.name.replace(/SelectedProviders\[\d+\]/, 'SelectedProviders[' + index + ']');
        });
    });
});
